/*
 * Moves a camera rig on each call. The root eases toward the player, yaw and clamped pitch are
 * built from the player's view input, and the camera slides along its local z so it stays in front
 * of anything on the collision layers. Construct must run first, because it stores the player and
 * records the camera's starting z as the default distance.
 */
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    [SerializeField] private PlayerManager _playerManager;
    [SerializeField] private Transform _targetTransform;
    [SerializeField] private Transform _cameraPivot;
    [SerializeField] private Transform _cameraTransform;
    [SerializeField] private LayerMask _collisionLayers;

    [Header("Camera move")]
    [SerializeField] private float _cameraFollowSmooth = 0.04f;
    [SerializeField] private float _cameraXSensitivity = 500;
    [SerializeField] private float _cameraYSensitivity = 500;
    [SerializeField] private float _cameraCollisionOffset = 0.1f;
    [SerializeField] private float _minimumCollisionOffset = 0.2f;
    [SerializeField] private float _cameraCollisionRadius = 0.2f;
    [SerializeField] private float _camLookSmoothTime = 1;
    [SerializeField] private float maxPivotAngle = 90;
    [SerializeField] private float minPivotAngle = -20;

    private Vector3 _cameraFollowVelocity = Vector3.zero;
    private float _lookAngle;
    private float _pivotAngle;
    private float _defaultPosition;
    private Vector3 _cameraVectorPosition;

    /// <summary>
    /// Both sensitivities come from the setting service and replace any inspector values.
    /// </summary>
    public void Construct(PlayerManager playerManager, SettingService settingService)
    {
        _playerManager = playerManager;
        _targetTransform = playerManager.transform;
        _defaultPosition = _cameraTransform.localPosition.z;
        _cameraXSensitivity = settingService.GetSensitivityLevel();
        _cameraYSensitivity = settingService.GetSensitivityLevel();
    }

    public void HandleAllCameraMovement()
    {
        FollowTarget();
        RotateCamera();
        HandleCameraCollision();
    }

    private void FollowTarget()
    {
        // SmoothDamp with 0.04 seconds of smoothing keeps the rig a short lag behind the player.
        transform.position = Vector3.SmoothDamp(transform.position, _targetTransform.position, ref _cameraFollowVelocity, _cameraFollowSmooth);
    }

    private void RotateCamera()
    {
        // Lerping from the angle toward the angle plus input times sensitivity adds that step
        // scaled by smooth time times delta: input 0.1, sensitivity 500, smooth 1 and delta 0.02
        // add one degree.
        _lookAngle = Mathf.Lerp(_lookAngle, _lookAngle + (_playerManager.InputView.x * _cameraXSensitivity), _camLookSmoothTime * Time.deltaTime);
        // Y input is subtracted, and the pitch is then clamped between the min and max pivot
        // angles.
        _pivotAngle = Mathf.Lerp(_pivotAngle, _pivotAngle - (_playerManager.InputView.y * _cameraYSensitivity), _camLookSmoothTime * Time.deltaTime);
        _pivotAngle = Mathf.Clamp(_pivotAngle, minPivotAngle, maxPivotAngle);

        Vector3 rotation = Vector3.zero;
        rotation.y = _lookAngle;
        transform.rotation = Quaternion.Euler(rotation);

        rotation = Vector3.zero;
        rotation.x = _pivotAngle;
        _cameraPivot.localRotation = Quaternion.Euler(rotation);
    }

    private void HandleCameraCollision()
    {
        float targetPosition = _defaultPosition;
        RaycastHit hit;
        Vector3 direction = _cameraTransform.position - _cameraPivot.position;
        direction.Normalize();

        if (Physics.SphereCast
            (_cameraPivot.position, _cameraCollisionRadius, direction, out hit, Mathf.Abs(targetPosition), _collisionLayers))
        {
            float distance = Vector3.Distance(_cameraPivot.position, hit.point);
            // A hit pulls the target in front of the obstacle: with a default of -3 and a hit 1.0
            // away, the target becomes -0.9.
            targetPosition = -(distance - _cameraCollisionOffset);
        }

        // A target closer than the minimum is pushed further back, so -0.15 becomes -0.35.
        if (Mathf.Abs(targetPosition) < _minimumCollisionOffset)
        {
            targetPosition -= _minimumCollisionOffset;
        }

        // Moves 0.2 of the gap per call; x and y of the stored vector stay zero, so the camera
        // stays on the pivot's local z axis.
        _cameraVectorPosition.z = Mathf.Lerp(_cameraTransform.localPosition.z, targetPosition, 0.2f);
        _cameraTransform.localPosition = _cameraVectorPosition;
    }
}
