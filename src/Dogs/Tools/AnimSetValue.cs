/*
 * Forwards a bool to one named parameter on the Animator attached to the same GameObject.
 */
using UnityEngine;

namespace Dogs.Tools
{
    [RequireComponent(typeof(Animator))]
    public class AnimSetValue : MonoBehaviour
    {
        [SerializeField] string parameterName = "";

        Animator anim;

        void Awake()
        {
            // SetBool relies on this cached Animator, so it can only be used after Awake has run.
            anim = GetComponent<Animator>();
        }

        public void SetBool(bool value)
        {
            anim.SetBool(parameterName, value);
        }

    }
}
