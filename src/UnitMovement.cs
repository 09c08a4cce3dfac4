/*
 * Moves a 2D character. Move sets horizontal velocity to direction times speed and turns the
 * character to face that way. Jump sets upward velocity only when IsGrounded finds solid ground
 * under the collider. Both do nothing while CanControl is false.
 */
using UnityEngine;
/// <summary>
/// 主角移动：左右移动、跳跃
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class UnitMovement : MonoBehaviour
{
    public float speed = 3f;
    public float jumpSpeed = 7f;
    public bool CanControl = true;

    public Rigidbody2D Rig
    {
        get
        {
            return GetComponent<Rigidbody2D>();
        }
    }

    /// <summary>
    /// 脚下有不是触发器的碰撞体
    /// </summary>
    public bool IsGrounded
    {
        get
        {
            BoxCollider2D box = GetComponent<BoxCollider2D>();
            Vector3 scale = transform.lossyScale;
            // Feet: the collider centre minus half its scaled height; a 1-unit box centred at y 0
            // with scale 1 gives y -0.5.
            Vector2 feet = (Vector2)transform.position + box.offset - new Vector2(0, box.size.y * Mathf.Abs(scale.y) / 2);
            // A box 0.1 high and 90% of the collider's scaled width; the unit's own collider and
            // any trigger are ignored.
            foreach (Collider2D other in Physics2D.OverlapBoxAll(feet, new Vector2(box.size.x * Mathf.Abs(scale.x) * 0.9f, 0.1f), 0))
            {
                if (other.gameObject != gameObject && !other.isTrigger)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public void Move(float direction)
    {
        if (!CanControl)
        {
            return;
        }
        Rig.velocity = new Vector2(direction * speed, Rig.velocity.y);
        // Direction 0 keeps the current facing; otherwise the sign of x scale follows the
        // direction.
        if (direction != 0)
        {
            Vector3 scale = transform.localScale;
            transform.localScale = new Vector3(direction > 0 ? Mathf.Abs(scale.x) : -Mathf.Abs(scale.x), scale.y, scale.z);
        }
    }

    public void Jump()
    {
        if (CanControl && IsGrounded)
        {
            Rig.velocity = new Vector2(Rig.velocity.x, jumpSpeed);
        }
    }
}
