/*
 * Floating panel showing the hovered or selected dog's name and descriptions. OnHover, OnSelect
 * and OnUnselect set the target and show or hide the panel. While a target is set, Update rebuilds
 * the text each frame, eases the panel toward offset above the dog and aligns it with the camera's
 * facing.
 */
using Dogs.Description;
using Dogs.Procedural;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Dogs.Selection
{
    public class DogWindow : MonoBehaviour
    {
        [SerializeField]
        private GameObject descriptionWindow;
        [SerializeField]
        private TMP_Text text;

        [SerializeField]
        private float moveSpeed = 2.5f;
        [SerializeField]
        private float turnSpeed = 1.25f;
        [SerializeField]
        private Vector3 offset = Vector3.up;

        private Transform target;
        private Camera mainCamera;

        private void Awake()
        {
            mainCamera = Camera.main;
        }

        private void Start()
        {
            descriptionWindow.SetActive(false);
        }

        private void Update()
        {
            if(target)
            {
                // The target must carry a Dog component whose data has an information asset.
                text.text = GetDogText(target.GetComponent<Dog>().data.information);
                transform.position = Vector3.Lerp(transform.position, target.position + offset, Time.deltaTime * moveSpeed);
                transform.forward = mainCamera.transform.forward;
            }
        }

        public void OnHover(GameObject go)
        {
            // A null go clears the target, and the Object-to-bool conversion then hides the panel.
            target = go?.transform;
            descriptionWindow.SetActive(go);
        }

        public void OnSelect(GameObject go)
        {
            target = go.transform;
            descriptionWindow.SetActive(true);
        }

        public void OnUnselect()
        {
            target = null;
            descriptionWindow.SetActive(false);
        }

        private string GetDogText(DogInformation information)
        {
            // The name goes on the first line, then one description per line, each followed by a
            // newline.
            string s = "";
            s += information.dogName + "\n";
            foreach(var des in information.descriptions)
            {
                s += des.description + "\n";
            }

            return s;
        }
    }
}
