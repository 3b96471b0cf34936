// The host's physics and camera, which the engine would do: shells fly under gravity and a shell
// that reaches a collider (a flare's too) gets OnTriggerEnter2D (or OnCollisionEnter2D when
// neither is a trigger); tanks roll on the flat ground with its friction; the camera, which shows
// the whole field, sends OnBecameVisible once to each object that a sprite draws. Other bodies,
// kinematic ones and shells stuck by a joint stay where they are.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;

public static class Flight
{
    /// <summary>Of the speed a tank has, the share the ground's friction takes each second.</summary>
    const float Friction = 45f;

    static readonly HashSet<GameObject> seen = new HashSet<GameObject>();

    /// <summary>The example's host: shells, tanks and the camera.</summary>
    public static void Host()
    {
        MoveShells();
        foreach (Rigidbody2D body in Engine.Active<Rigidbody2D>().Where(b => !b.isKinematic && (b.CompareTag("Player One") || b.CompareTag("Player Two"))))
        {
            body.transform.position += new Vector3(body.velocity.x * Time.deltaTime, 0, 0);
            body.velocity = new Vector2(body.velocity.x * Mathf.Max(0, 1 - Friction * Time.deltaTime), 0);
        }
        foreach (SpriteRenderer sprite in Engine.Active<SpriteRenderer>())
            if (seen.Add(sprite.gameObject)) sprite.gameObject.SendMessage("OnBecameVisible", null, SendMessageOptions.DontRequireReceiver);
    }

    public static void MoveShells()
    {
        foreach (Rigidbody2D body in Engine.Active<Rigidbody2D>())
        {
            if (!body.CompareTag("Projectile") || body.isKinematic || body.GetComponent<FixedJoint2D>() != null) continue;
            body.velocity += Physics2D.gravity * body.gravityScale * Time.deltaTime;
            Vector2 from = body.transform.position;
            Vector2 to = from + body.velocity * Time.deltaTime;
            body.transform.position = to;
            Collider2D own = body.GetComponent<Collider2D>();
            if (own == null || !own.enabled) continue;
            // The shell's own colliders and other shells are passed through; flares are met.
            Collider2D[] passed = Engine.Active<Collider2D>().Where(c => c.enabled && (c.transform.root == body.transform.root
                || (c.CompareTag("Projectile") && c.GetComponent<FlareScript>() == null))).ToArray();
            foreach (Collider2D c in passed) c.enabled = false;
            Collider2D hit = Physics2D.Linecast(from, to).collider;
            foreach (Collider2D c in passed) c.enabled = true;
            if (hit == null) continue;
            if (own.isTrigger || hit.isTrigger) body.SendMessage("OnTriggerEnter2D", hit, SendMessageOptions.DontRequireReceiver);
            else body.SendMessage("OnCollisionEnter2D", new Collision2D { collider = hit }, SendMessageOptions.DontRequireReceiver);
        }
    }
}
