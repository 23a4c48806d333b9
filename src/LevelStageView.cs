/*
 * A stage barrier that finds its stage record in the current level by ID. It hides its mesh,
 * collider and label once that stage is open, either right away in Construct or later through the
 * level service's stage-open event.
 */
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using UnityEngine;
using UnityEngine.UI;

public class LevelStageView : MonoBehaviour
{
    public StageID StageID;
    public LevelStage LevelStage;

    private MeshRenderer _meshRenderer;
    private Collider _collider;
    private Text _text;
    private LevelService _levelService;

    public void Construct(LevelService levelService)
    {
        _meshRenderer = GetComponent<MeshRenderer>();
        _collider = GetComponent<Collider>();
        _text = GetComponentInChildren<Text>();
        _levelService = levelService;
        _levelService.OnStageOpen += OpenStage;

        LevelStage = _levelService.GetCurrentLevel().Stages.Find(x => x.ID == StageID);

        if(LevelStage.IsOpened)
        {
            OpenStage(StageID);
        }
    }

    /// <summary>
    /// Unsubscribes so the service no longer calls into a destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        _levelService.OnStageOpen -= OpenStage;
    }

    /// <summary>
    /// The event fires for every stage; only a matching ID hides this barrier.
    /// </summary>
    private void OpenStage(StageID stageID)
    {
        if(stageID == StageID)
        {
            _meshRenderer.enabled = false;
            _collider.enabled = false;
            _text.enabled = false;
        }
    }
}
