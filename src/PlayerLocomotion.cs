/*
 * Moves the player's rigidbody relative to the camera, using input from InputManager.
 * HandleAllMovement runs its steps in a fixed order: ground detection and fall handling come
 * first, so rotation, movement and jumping see this call's grounded state. Movement then sets the
 * direction that the jump reuses. Falling and landing animations go through AnimatorManager and
 * the PlayerManager's interacting flag.
 */
using UnityEngine;

[RequireComponent(typeof(InputManager), typeof(Rigidbody))]
public class PlayerLocomotion : MonoBehaviour
{
    [SerializeField] private bool IsSprinting => _inputManager.IsSprinted;
    private bool IsJumping;

    [Header("Movement flags")]
    public bool isGrounded;

    [Header("Movement speed")]
    [SerializeField] private float _walkingSpeed = 1.5f;
    [SerializeField] private float _runningSpeed = 5;
    [SerializeField] private float _sprintingSpeed = 15;
    [SerializeField] private float _rotationSpeed = 15f;

    [Header("Gravity and jumping")]
    [SerializeField] private float jumpHeight = 3;

    [Header("Falling")]
    public float inAirTimer;
    public float _leapingVelocity;
    public float _fallingVelocity;

    public float maxDistance = 0.5f;
    public float raycastHeightOffset = 0.5f;

    public LayerMask _groundLayer;

    public Vector3 _moveDirection;

    public Transform _cameraObject;
    private PlayerManager _playerManager;
    private AnimatorManager _animatorManager;
    private InputManager _inputManager;
    private Rigidbody _rigidbody;

    /// <summary>
    /// Start reads the camera from the PlayerManager, so that manager's camera reference must
    /// already be set.
    /// </summary>
    private void Start()
    {
        _playerManager = GetComponent<PlayerManager>();
        _animatorManager = GetComponent<AnimatorManager>();
        _inputManager = GetComponent<InputManager>();
        _rigidbody = GetComponent<Rigidbody>();
        _cameraObject = _playerManager._cameraManager.transform;
    }

    public void ResetDirection()
    {
        _moveDirection = Vector3.zero;
        _rigidbody.velocity = Vector3.zero;
    }

    public void HandleAllMovement()
    {
        HandleFallingAndLanding();
        HandleRotation();
        HandleMovement();
        HandleJump();
    }

    private void HandleMovement()
    {
        // Camera forward is flattened before it is weighted by forward input; after normalising,
        // speed does not depend on how far the stick is pushed.
        _moveDirection = new Vector3(_cameraObject.forward.x, 0, _cameraObject.forward.z) * _inputManager.InputMovement.y;
        _moveDirection += _cameraObject.right * _inputManager.InputMovement.x;
        _moveDirection.Normalize();

        Vector3 movementVelocity;

        if (IsSprinting)
        {
            movementVelocity = _moveDirection * _sprintingSpeed;
        }
        else
        {
            // Without sprint, a MoveAmount of 0.5 or more runs at 5 and anything less walks at 1.5
            // by default; vertical velocity is kept so gravity and jumps still act.
            if(_inputManager.MoveAmount >= 0.5f)
            {
                movementVelocity = _moveDirection * _runningSpeed;
            }
            else
            {
                movementVelocity = _moveDirection * _walkingSpeed;
            }
        }

        _rigidbody.velocity = new Vector3(movementVelocity.x, _rigidbody.velocity.y, movementVelocity.z);
    }

    private void HandleRotation()
    {
        Vector3 targetDirection = _cameraObject.forward * _inputManager.InputMovement.y;
        targetDirection += _cameraObject.right * _inputManager.InputMovement.x;
        targetDirection.y = 0;
        targetDirection.Normalize();

        // With no input the current facing is kept, so the player does not snap to a default
        // direction.
        if (targetDirection == Vector3.zero)
            targetDirection = transform.forward;

        Quaternion targetRotation = Quaternion.LookRotation(targetDirection);
        // Slerp covers rotation speed times delta of the gap per call, about 0.3 at a speed of 15
        // and a delta of 0.02.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, _rotationSpeed * Time.deltaTime);
    }

    private void HandleFallingAndLanding()
    {       
        RaycastHit hit;
        Vector3 raycastOrigin = transform.position;
        raycastOrigin.y += raycastHeightOffset;

        // Uses the grounded value from the previous call, before the sphere cast below updates it.
        if (!isGrounded && !IsJumping)
        {
            if(!_playerManager.isInteracting)
            {
                _animatorManager.PlayTargetAnimation("Falling", true);
            }

            inAirTimer += Time.deltaTime;
            // While airborne, extra forces push along the last move direction and downward.
            _rigidbody.AddForce(_moveDirection * _leapingVelocity);
            _rigidbody.AddForce(-Vector3.up * _fallingVelocity);
        }
        else
        {
            if(_playerManager.isInteracting)
            {
                _animatorManager.PlayTargetAnimation("Empty", false);
            }
        }

        // A sphere of radius 0.1 cast 0.5 units down from the raised origin reaches 0.1 below the
        // feet, and counts as ground only inside the ground layer mask.
        if (Physics.SphereCast(raycastOrigin, 0.1f, -Vector3.up, out hit, maxDistance, _groundLayer))
        {
            if(!isGrounded && _playerManager.isInteracting)
            {
                // Air time of 2.5 seconds or more plays Landing with interacting on; a shorter
                // fall clears to Empty.
                if(inAirTimer >= 2.5f)
                {
                    _animatorManager.PlayTargetAnimation("Landing", true);
                }
                else
                {
                    _animatorManager.PlayTargetAnimation("Empty", false);
                }
            }
            
            inAirTimer = 0;
            isGrounded = true;
            _playerManager.isInteracting = false;
        }
        else
        {
            isGrounded = false;
        }
    }

    private void HandleJump()
    {
        // The jump reuses this call's normalised move direction as horizontal velocity and sets
        // vertical velocity to the jump height.
        if(isGrounded && _inputManager.IsJumped == true)
        {
            Vector3 playerVelocity = _moveDirection;
            playerVelocity.y = jumpHeight;
            _rigidbody.velocity = playerVelocity;
        }

        // Clearing on every call means a press that is not used while grounded is dropped.
        _inputManager.IsJumped = false;
    }
}
