// Stand-in for the FMOD Studio audio engine and its Unity integration: instead of the audio device,
// an event that starts prints one line naming it and the parameters set on it. It counts the
// instances it holds, from their creation until their release.
using System;
using System.Globalization;
using UnityEngine;

namespace FMOD
{
    public struct ATTRIBUTES_3D
    {
        public Vector3 position;
    }
}

namespace FMOD.Studio
{
    public struct EventInstance
    {
        internal string path;
        string parameters;

        public void setParameterByName(string name, float value) => parameters += " " + name + "=" + value.ToString(CultureInfo.InvariantCulture);
        public void set3DAttributes(ATTRIBUTES_3D attributes) { }
        public void start() => Console.WriteLine("sound " + path + parameters);
        public void release()
        {
            if (path != null)
                FMODUnity.RuntimeManager.LiveInstances--;
            path = null;
        }
    }
}

namespace FMODUnity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EventRefAttribute : Attribute { }

    public static class RuntimeManager
    {
        public static int LiveInstances { get; internal set; }

        public static FMOD.Studio.EventInstance CreateInstance(string path)
        {
            LiveInstances++;
            return new FMOD.Studio.EventInstance { path = path };
        }
        public static void PlayOneShot(string path) => Console.WriteLine("sound " + path);
    }

    public static class RuntimeUtils
    {
        public static FMOD.ATTRIBUTES_3D To3DAttributes(GameObject go) => new FMOD.ATTRIBUTES_3D { position = go.transform.position };
    }
}
