/*
 * Makes a dog wander. It idles for a random time, picks a point at its own height within
 * randomRadius of centrePos, walks there until within distanceThreshold, and then repeats. The
 * NavMeshAgent only plans the path: motion comes from setting the Rigidbody velocity along the
 * dog's facing, while that facing is steered toward the agent's next path position. WaitForDelay
 * owns the idle phase, toggling canMove, the ISMOVING animator flag and the agent. waitCoroutine
 * stays set while a wait runs and is cleared at its end.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

namespace Dogs.Movement
{
    [RequireComponent(typeof(Rigidbody), typeof(NavMeshAgent))]
    public class MoveRandomly : MonoBehaviour
    {
        [SerializeField]
        private float moveSpeed = 1.25f;
        [SerializeField]
        private float distanceThreshold = 2f;
        [SerializeField]
        private float minWaitTime;
        [SerializeField]
        private float rotateSpeed = 1.25f;
        [SerializeField]
        private float maxWaitTime = 5f;
        [SerializeField]
        private float randomRadius = 5f;
        [SerializeField]
        private Vector3 centrePos = Vector3.zero;
        [SerializeField]
        private Animator anim;

        private Vector3 targetPos = Vector3.zero;

        private Coroutine waitCoroutine;

        private Rigidbody rigidBody;
        private NavMeshAgent agent;

        private bool canMove;

        private void Start()
        {
            rigidBody = GetComponent<Rigidbody>();
            agent = GetComponent<NavMeshAgent>();

            waitCoroutine = StartCoroutine(WaitForDelay());
        }

        private void Update()
        {
            if (canMove)
                MoveForward();
        }

        private void MoveForward()
        {
            if (Vector3.Distance(targetPos, rigidBody.transform.position) > distanceThreshold)
            {
                rigidBody.velocity = transform.forward * moveSpeed;
                AimAtPoint(agent.nextPosition);
            }
            else
            {
                rigidBody.velocity = Vector3.zero;

                if (waitCoroutine == null)
                {
                    waitCoroutine = StartCoroutine(WaitForDelay());
                }
            }
        }

        private IEnumerator WaitForDelay()
        {
            agent.enabled = false;

            canMove = false;
            anim.SetBool("ISMOVING", false);

            // Float Random.Range picks a wait between minWaitTime and maxWaitTime; minWaitTime
            // defaults to 0.
            yield return new WaitForSeconds(Random.Range(minWaitTime, maxWaitTime));

            targetPos = GetRandomPosition();

            agent.enabled = true;
            if(agent.isActiveAndEnabled)
            {
                agent.destination = targetPos;
            }


            canMove = true;
            anim.SetBool("ISMOVING", true);

            waitCoroutine = null;
        }

        private void AimAtPoint(Vector3 position)
        {
            Vector3 look = position - transform.position;
            // Lerping the forward vector by deltaTime * rotateSpeed turns the dog gradually. At
            // 1.25 and 60 fps, each frame covers about 2% of the remaining difference.
            transform.forward = Vector3.Lerp(transform.forward, look, Time.deltaTime * rotateSpeed);
        }

        private Vector3 GetRandomPosition()
        {
            // With the default radius of 5, the target lies up to 5 units from centrePos.
            // Replacing y with the dog's own height keeps the target on its level, so the distance
            // check ignores vertical offset.
            Vector3 point = Random.insideUnitSphere * randomRadius + centrePos;
            point.y = transform.position.y;
            return point;
        }
    }
}
