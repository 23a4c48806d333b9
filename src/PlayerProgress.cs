/*
 * Serializable container for saved progress, grouping settings, player, bank, level and gift data;
 * the constructor only assigns the five parts as given.
 */
using System;
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Data.DataTypes.PlayerProgress.GiftDatas;

[Serializable]
public class PlayerProgress
{
    public SettingsData SettingsData;
    public PlayerData PlayerData;
    public BankData BankData;
    public LevelData LevelData;
    public GiftData GiftData;

    public PlayerProgress(SettingsData settingsData, PlayerData playerData, BankData bankData, LevelData levelData, GiftData giftData)
    {
        SettingsData = settingsData;
        PlayerData = playerData;
        BankData = bankData;
        LevelData = levelData;
        GiftData = giftData;
    }
}
