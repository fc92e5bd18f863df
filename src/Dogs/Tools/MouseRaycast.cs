using Dogs.Events;
using UnityEngine;
using UnityEngine.Events;

namespace Dogs.Tools
{
    public class MouseRaycast : MonoBehaviour
    {
        [SerializeField]
        private RaycastHitEvent onRaycastHit;
        [SerializeField]
        private UnityEvent onClick;

        private void Update()
        {
            // A miss leaves the hit empty, which listeners read as pointing at nothing.
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit);
            onRaycastHit?.Invoke(hit);

            if (Input.GetMouseButtonDown(0))
                onClick?.Invoke();
        }
    }
}
