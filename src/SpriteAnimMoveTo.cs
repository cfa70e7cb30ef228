using UnityEngine;
using System;

/// <summary>
/// Pooled critter of the enviro events (birds, bunnies, bats, bugs, fish). After moveDelay it
/// moves to GoToPos. On arrival it raises AtDestEvent with its id when someone listens (they set
/// the next GoToPos or pool it), else it goes back to the pool. A follower (SetAsAFollower) first
/// trails its gang leader for a while, then heads to its exit spot and goes back to the pool.
/// </summary>
public class SpriteAnimMoveTo : MonoBehaviour
{
    public float speed = 4f;

    [NonSerialized] public int id;
    [NonSerialized] public float moveDelay;
    [NonSerialized] public Vector3 GoToPos;
    [NonSerialized] public Action<int> AtDestEvent;
    [NonSerialized] public Transform leader;    // set by Gang.ApplyTheLeader

    private float delayTimer;
    private bool isFollower;
    private bool following;
    private bool leaving;
    private float followTime;
    private float followTimer;
    private float followDistance;
    private Vector3 exitPos;

    void OnEnable()
    {
        // Callers set GoToPos, moveDelay and their listeners after the pool hands this out.
        GoToPos = transform.position;
        moveDelay = 0f;
        AtDestEvent = null;
        leader = null;
        delayTimer = 0f;
        isFollower = false;
        following = false;
        leaving = false;
    }

    /// <summary>
    /// Joins the named gang: once at GoToPos it trails its leader, keeping _followDistance away, for
    /// _followTime seconds, then leaves for _exitPos.
    /// </summary>
    public void SetAsAFollower(string gangName, float _followTime, float _followDistance, Vector3 _exitPos)
    {
        isFollower = true;
        followTime = _followTime;
        followDistance = _followDistance;
        exitPos = _exitPos;
        Gang.AddFollower(gangName, this);
    }

    void Update()
    {
        if (Game.Clock.isPaused)
        {
            return;
        }

        if (delayTimer < moveDelay)
        {
            delayTimer += Game.Clock.deltaTime;
            return;
        }

        if (following)
        {
            Follow();
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, GoToPos, speed * Game.Clock.deltaTime);
        if (Vector3.Distance(transform.position, GoToPos) < 0.01f)
        {
            AtDestination();
        }
    }

    private void Follow()
    {
        if (leader != null)
        {
            Vector3 toLeader = leader.position - transform.position;
            if (toLeader.magnitude > followDistance)
            {
                transform.position = Vector3.MoveTowards(transform.position, leader.position - toLeader.normalized * followDistance, speed * Game.Clock.deltaTime);
            }
        }

        followTimer += Game.Clock.deltaTime;
        if (followTimer >= followTime)
        {
            following = false;
            leaving = true;
            GoToPos = exitPos;
        }
    }

    private void AtDestination()
    {
        if (isFollower && !leaving)
        {
            following = true;
            followTimer = 0f;
        }
        else if (!isFollower && AtDestEvent != null)
        {
            AtDestEvent(id);
        }
        else
        {
            Game.GenericDead(this, name);
        }
    }
}
