/*
 * Opens the stage after this one, resets the current level's saved position to (0, 2, 0) and saves
 * progress.
 */
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using UnityEngine;

public class FinishStage : MonoBehaviour
{
    public StageID StageId;
    
    private LevelService _levelService;
    private SaveLoadService _saveLoadService;

    public void Construct(LevelService levelService, SaveLoadService saveLoadService)
    {
        _levelService = levelService;
        _saveLoadService = saveLoadService;
    }

    public void OpenStage()
    {
        // StageId + 1 steps the enum to the next stage ID, so stage IDs are expected to be in
        // order.
        _levelService.OpenStage(StageId + 1);
        _levelService.GetCurrentLevel().SavedPosition = new Vector3Serialize(0,2,0);
        _saveLoadService.Save();
    }
}
