// Replacement of the Standard Assets character motor, written from its callers here: while enabled it
// walks its object's CharacterController along inputMoveDirection, with gravity, and jumps while inputJump
// is set on the ground.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection;
    public bool inputJump;
    public float walkSpeed = 6, gravity = 20, jumpSpeed = 8;
    float fallSpeed;

    public bool IsGrounded() { return GetComponent<CharacterController>().isGrounded; }

    void Update()
    {
        CharacterController controller = GetComponent<CharacterController>();
        if (controller.isGrounded) fallSpeed = inputJump ? jumpSpeed : 0;
        fallSpeed -= gravity * Time.deltaTime;
        controller.Move((inputMoveDirection * walkSpeed + Vector3.up * fallSpeed) * Time.deltaTime);
    }
}
