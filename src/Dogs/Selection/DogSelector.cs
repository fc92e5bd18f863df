/*
 * Lets the player pick the dog matching the wanted dog. Each frame, OnHover reads the latest
 * RaycastHit pushed in through GetRaycastHit. When that hit lands on a different Dog than before,
 * it raises onDogHover with null, then with the dog, and plays a hover sound. OnClick compares the
 * hovered dog's data with mainDog, which is set through SetMainDog, and then raises onDogSuccess
 * or calls Fail. Nothing responds until CanSelect(true) has been called.
 */
using Dogs.Events;
using Dogs.Procedural;
using UnityEngine;
using UnityEngine.Events;

namespace Dogs.Selection
{
    public class DogSelector : MonoBehaviour
    {
        [FMODUnity.EventRef]
        private string victory = "{dd2d4120-4f4c-4eca-9a18-631ee06c8fd2}";
        [FMODUnity.EventRef]
        private string defeat = "{728442ca-b1f5-43d1-b66d-b78321c6c004}";
        [FMODUnity.EventRef]
        private string clickButton = "{56d899e8-a663-4529-b701-6e5aa7131c72}";

        private FMOD.Studio.EventInstance mouseoverInstance;

        [SerializeField]
        private GameObjectEvent onDogHover;
        [SerializeField]
        private GameObjectEvent onDogSuccess;
        [SerializeField]
        private UnityEvent onDogFail;
        [SerializeField]
        private UnityEvent onUnselect;

        private bool canSelect;
        private DogData mainDog;

        private RaycastHit hit;
        private Dog lastDog;

        private void Update()
        {
            OnHover();
        }

        public void GetRaycastHit(RaycastHit hit)
        {
            this.hit = hit;
        }

        public void SetMainDog(DogData data)
        {
            mainDog = data;
        }

        private void OnHover()
        {
            if (!canSelect)
                return;

            // With no stored hit the collider is null. Clearing lastDog lets the same dog raise
            // the hover event again when the pointer returns.
            if(!hit.collider)
            {
                onDogHover?.Invoke(null);

                lastDog = null;
                return;
            }

            Dog dog = hit.collider.GetComponent<Dog>();
            if(dog && dog != lastDog)
            {
                lastDog = dog;
                // Sending null first lets listeners clear the previous dog before the new one is
                // announced.
                onDogHover?.Invoke(null);
                onDogHover?.Invoke(hit.collider.gameObject);
                mouseoverInstance = FMODUnity.RuntimeManager.CreateInstance(clickButton);
                mouseoverInstance.setParameterByName("waitForClick", 0);
                mouseoverInstance.start();
                mouseoverInstance.release();
            }
        }

        public void OnClick()
        {
            if (!canSelect)
                return;

            SelectDog();
        }

        public void CanSelect(bool value)
        {
            canSelect = value;
        }

        private void SelectDog()
        {
            if (!canSelect)
                return;

            if (!hit.collider)
            {
                onUnselect?.Invoke();
                return;
            }


            Dog dog = hit.collider.GetComponent<Dog>();
            // Clicking a collider that is not a matching dog counts as a failure; only an empty
            // hit unselects.
            if(dog && Tools.DogTools.IsDuplicated(dog.data, mainDog))
            {
                onDogSuccess?.Invoke(dog.gameObject);
                FMODUnity.RuntimeManager.PlayOneShot(victory);
            }
            else
            {
                Fail();
            }
        }

        /// <summary>
        /// Public so other code can force a failure, as the countdown Timer does when time runs
        /// out.
        /// </summary>
        public void Fail()
        {
            onDogFail?.Invoke();
            FMODUnity.RuntimeManager.PlayOneShot(defeat);
        }
    }

}
