/*
 * Drives the character Animator. It caches the hashes of the Horizontal and Vertical float
 * parameters, snaps raw movement values to the steps 0, ±0.5 and ±1 before writing them, and
 * starts named animations by cross-fading while setting the IsInteracting flag.
 */
using UnityEngine;

public class AnimatorManager : MonoBehaviour
{
    [SerializeField] private Animator _animator;

    int _horizontal;
    int _vertical;

    /// <summary>
    /// Awake must run before either public method, because it fetches the Animator and fills in the
    /// parameter hashes that both methods use.
    /// </summary>
    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _horizontal = Animator.StringToHash("Horizontal");
        _vertical = Animator.StringToHash("Vertical");
    }

    /// <summary>
    /// Sets IsInteracting first, then cross-fades into the named state with a normalized transition
    /// length of 0.2.
    /// </summary>
    public void PlayTargetAnimation(string targetAnimation, bool isInteracting)
    {
        _animator.SetBool("IsInteracting", isInteracting);
        _animator.CrossFade(targetAnimation, 0.2f);
    }

    /// <summary>
    /// Each axis is bucketed by sign and magnitude: 0.3 gives 0.5, 0.8 gives 1, -0.2 gives -0.5 and
    /// 0 gives 0.
    /// </summary>
    public void UpdateAnimatorValues(float horizontalMovement, float verticalMovement)
    {
        float snappedHorizontal;
        float snappedVertical;

        #region Snapped Horizontal

        if (horizontalMovement > 0 && horizontalMovement < 0.55f)
        {
            snappedHorizontal = 0.5f;
        }
        else if (horizontalMovement > 0.55f)
        {
            snappedHorizontal = 1;
        }
        else if (horizontalMovement < 0 && horizontalMovement > -0.55f)
        {
            snappedHorizontal = -0.5f;
        }
        else if (horizontalMovement < -0.55f)
        {
            snappedHorizontal = -1;
        }
        else
        {
            snappedHorizontal = 0;
        }
        #endregion

        #region Snapped Vertical

        if (verticalMovement > 0 && verticalMovement < 0.55f)
        {
            snappedVertical = 0.5f;
        }
        else if (verticalMovement > 0.55f)
        {
            snappedVertical = 1;
        }
        else if (verticalMovement < 0 && verticalMovement > -0.55f)
        {
            snappedVertical = -0.5f;
        }
        else if (verticalMovement < -0.55f)
        {
            snappedVertical = -1;
        }
        else
        {
            snappedVertical = 0;
        }

        #endregion

        _animator.SetFloat(_horizontal, snappedHorizontal);
        _animator.SetFloat(_vertical, snappedVertical);
    }
}
