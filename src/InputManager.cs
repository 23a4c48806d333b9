/*
 * Reads player input on each call into public fields that other components read, and pushes the
 * movement amount to the animator.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public Vector2 InputMovement;
    public Vector2 InputView;
    public bool IsJumped;
    public bool IsSprinted;
    public float MoveAmount;

    private AnimatorManager _animatorManager;

    private void Awake()
    {
        _animatorManager = GetComponent<AnimatorManager>();
    }

    public void HandleInput()
    {
        float horizontal = Input.GetAxisRaw("Horizontal");
        float vertical = Input.GetAxisRaw("Vertical");
        float mouseX = Input.GetAxis("Mouse X");
        float mouseY = Input.GetAxis("Mouse Y");

        // IsJumped is only set here, never cleared, so it stays true until a consumer resets it.
        if (Input.GetKeyDown(KeyCode.Space))
            IsJumped = true;

        IsSprinted = Input.GetKey(KeyCode.LeftShift);

        horizontal = SimpleInput.GetAxis("Horizontal");
        vertical = SimpleInput.GetAxis("Vertical");
        mouseX = SimpleInput.GetAxis("TouchPadX");
        mouseY = SimpleInput.GetAxis("TouchPadY");

        if(SimpleInput.GetButton("Jump"))
        {
            IsJumped = true;
        }

        InputMovement = new Vector2(horizontal, vertical);
        InputView = new Vector2(mouseX, mouseY);
        // The magnitudes of both axes are summed and capped at 1: (0.6, 0.6) gives 1 and (0.2,
        // 0.1) gives 0.3.
        MoveAmount = Mathf.Clamp01(Mathf.Abs(InputMovement.x) + Mathf.Abs(InputMovement.y));
        // Horizontal is passed as 0, so only the vertical parameter reflects movement, snapped to
        // 0, 0.5 or 1.
        _animatorManager.UpdateAnimatorValues(0, MoveAmount);
    }

    /// <summary>
    /// Clears only the axes; the jump and sprint flags and MoveAmount keep their values.
    /// </summary>
    public void ResetVariables()
    {
        InputMovement = Vector2.zero;
        InputView = Vector2.zero;
    }
}
