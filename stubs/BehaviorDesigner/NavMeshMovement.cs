// Stand-in for Behavior Designer Movement's Movement and NavMeshMovement: drives the GameObject's NavMeshAgent.
using UnityEngine;
using UnityEngine.AI;

namespace BehaviorDesigner.Runtime.Tasks.Movement
{
    public abstract class Movement : Action
    {
    }

    public abstract class NavMeshMovement : Movement
    {
        public SharedFloat speed = 10f;
        public SharedFloat angularSpeed = 120f;
        public SharedFloat arriveDistance = 0.2f;
        public SharedBool stopOnTaskEnd = true;
        protected NavMeshAgent navMeshAgent;

        public override void OnAwake()
        {
            navMeshAgent = gameObject.GetComponent<NavMeshAgent>();
        }

        public override void OnStart()
        {
            navMeshAgent.speed = speed.Value;
            navMeshAgent.angularSpeed = angularSpeed.Value;
            navMeshAgent.isStopped = false;
        }

        protected bool SetDestination(Vector3 destination)
        {
            navMeshAgent.isStopped = false;
            return navMeshAgent.SetDestination(destination);
        }

        protected virtual bool HasArrived()
        {
            return !navMeshAgent.pathPending && navMeshAgent.remainingDistance <= arriveDistance.Value;
        }

        public override void OnEnd()
        {
            if (stopOnTaskEnd.Value)
            {
                navMeshAgent.isStopped = true;
            }
        }
    }
}
