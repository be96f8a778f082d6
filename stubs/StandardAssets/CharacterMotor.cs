// Replacement of the Standard Assets character motor, written from its callers here: while enabled it
// walks its object's CharacterController along inputMoveDirection, with gravity, and jumps while inputJump
// is set on the ground.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection;
    public bool inputJump;
    const float WalkSpeed = 6, Gravity = 20, JumpSpeed = 8;
    float fallSpeed;

    public bool IsGrounded() { return GetComponent<CharacterController>().isGrounded; }

    void Update()
    {
        CharacterController controller = GetComponent<CharacterController>();
        if (controller.isGrounded) fallSpeed = inputJump ? JumpSpeed : 0;
        fallSpeed -= Gravity * Time.deltaTime;
        controller.Move((inputMoveDirection * WalkSpeed + Vector3.up * fallSpeed) * Time.deltaTime);
    }
}
