/*
 * Moves the character by animation root motion while a NavMeshAgent plans the path. Start stops
 * the agent from moving the transform. Each Update turns the gap between the agent's simulated
 * position and the transform into Animator parameters. OnAnimatorMove then applies root motion at
 * the agent's height. ChangeUpdate lets other code also pull the transform toward the agent.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(Animator))] [RequireComponent (typeof(NavMeshAgent))]
public class LocomotionSimpleAgent : MonoBehaviour
{
    Animator anim;
    NavMeshAgent agent;
    Vector2 smoothDeltaPosition = Vector2.zero;
    Vector2 velocity = Vector2.zero;
    float speedValue;

    public bool ChangeUpdate;
 
    void Start()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        agent.updatePosition = false;
        
    }

    void UpdateDD()
    {
        float velx = Vector3.Dot(transform.right, agent.velocity * 0.5f);
        float _velz = Vector3.Dot(transform.forward, agent.velocity * 0.5f);
        Vector2 _velocity = new Vector2(velx, _velz);       

        anim.SetFloat("Forwards", _velocity.y, 0.05f, Time.deltaTime);
        anim.SetFloat("Horizontal", _velocity.x, 0.05f, Time.deltaTime);

        bool shouldMove = _velocity.magnitude > 0.1f && agent.remainingDistance > agent.radius;
        anim.SetBool("move", shouldMove);
    }

    void Update()
    {
        Vector3 worldDeltaPosition = agent.nextPosition - transform.position;
        float dx = Vector3.Dot(transform.right, worldDeltaPosition);
        float dy = Vector3.Dot(transform.forward, worldDeltaPosition);
        Vector2 deltaPosition = new Vector2(dx, dy);

        // Low-pass filter with a 0.15 s time constant: at 60 fps the blend factor is about 0.11
        // per frame.
        float smooth = Mathf.Min(1.0f, Time.deltaTime / 0.15f);
        smoothDeltaPosition = Vector2.Lerp(smoothDeltaPosition, deltaPosition, smooth);

        // Skips the division on a near-zero frame time and keeps the previous frame's velocity.
        if (Time.deltaTime > 1e-5f)
            velocity = smoothDeltaPosition / Time.deltaTime;

        bool shouldMove = velocity.magnitude > 0.2f && agent.remainingDistance > agent.radius;

        
        anim.SetBool("move", shouldMove);
        
        anim.SetFloat("Horizontal", smoothDeltaPosition.x * 2 );
        anim.SetFloat("Forwards", smoothDeltaPosition.y * 2);
        
        if(ChangeUpdate == false)
        {
            return;
        }

        // Moves the transform 5% of the way toward the agent, so a 1 m gap becomes 0.95 m.
        if (worldDeltaPosition.magnitude > agent.radius)
            transform.position = agent.nextPosition - 0.95f * worldDeltaPosition;
    }

    void OnAnimatorMove()
    {
        Vector3 position = anim.rootPosition;
        // The height comes from the agent so the body follows the navmesh surface rather than the
        // animation.
        position.y = agent.nextPosition.y;
        transform.position = position;
    }
}
