using Dogs.Procedural;

namespace Dogs.Tools
{
    public static class DogTools
    {
        /// <summary>
        /// The poster and the window show only the name, so two dogs with the same name cannot be
        /// told apart.
        /// </summary>
        public static bool IsDuplicated(DogData a, DogData b)
        {
            return a.information.dogName == b.information.dogName;
        }
    }
}
