/*
 * Loads configuration assets from Resources and keeps them for the rest of the program: three
 * single static data objects and five name-keyed maps of body-part items. Load must run once
 * before any getter is used, because until then every getter returns null. The getters hand out
 * the stored objects and dictionaries themselves, so a change made through one caller's map is
 * seen by every other caller.
 */
using Assets.Scripts.Data;
using Assets.Scripts.Data.StaticData;
using Assets.Scripts.Data.StaticData.LevelStatic;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.Services.StaticDataServiceFolder
{
    public class StaticDataService : IService
    {
        private SettingStaticData _settingStaticData;
        private PlayerStaticData _playerStaticData;
        private LevelStaticData _levelStaticData;

        /// <summary>
        /// Each map is keyed by the Name of the item's nested part, not by its ID.
        /// </summary>
        private Dictionary<string, HatStaticItem> _hatsStaticMap;
        private Dictionary<string, HeadStaticItem> _headsStaticMap;
        private Dictionary<string, BodyStaticItem> _bodiesStaticMap;
        private Dictionary<string, ArmsStaticItem> _armsStaticMap;
        private Dictionary<string, LegStaticItem> _legStaticMap;

        /// <summary>
        /// None of these loads depends on another, since each one fills only its own field.
        /// </summary>
        public void Load()
        {
            LoadLevelStaticData();
            LoadPlayerStaticData();
            LoadSettingStaticData();
            LoadBodyPartsStaticData();
        }

        public SettingStaticData GetSettingStaticData() => _settingStaticData;
        public PlayerStaticData GetPlayerStaticData() => _playerStaticData;
        public LevelStaticData GetLevelStaticData() => _levelStaticData;

        public Dictionary<string, HatStaticItem> GetHatItemMap() => _hatsStaticMap;
        public Dictionary<string, HeadStaticItem> GetHeadItemMap() => _headsStaticMap;
        public Dictionary<string, BodyStaticItem> GetBodyItemMap() => _bodiesStaticMap;
        public Dictionary<string, ArmsStaticItem> GetArmsItemMap() => _armsStaticMap;
        public Dictionary<string, LegStaticItem> GetLegItemMap() => _legStaticMap;


        private void LoadLevelStaticData()
        {
            _levelStaticData = Resources.Load<LevelStaticData>(AssetPaths.LEVEL_STATIC_DATA);
        }

        private void LoadSettingStaticData()
        {
            _settingStaticData = Resources.Load<SettingStaticData>(AssetPaths.SETTING_STATIC_DATA);
        }

        private void LoadPlayerStaticData()
        {
            _playerStaticData = Resources.Load<PlayerStaticData>(AssetPaths.PLAYER_STATIC_DATA);
        }

        /// <summary>
        /// Each map is built by loading every asset of its type under the folder, sorting by ID and
        /// keying by the nested part's Name, so items are inserted in ascending ID order. Two items
        /// with the same Name make ToDictionary throw, and an empty folder gives an empty map.
        /// </summary>
        private void LoadBodyPartsStaticData()
        {
            _hatsStaticMap = Resources
                .LoadAll<HatStaticItem>(AssetPaths.HATS_PATH)
                .OrderBy(x => x.ID)
                .ToDictionary(x => x.Hat.Name, x => x);

            _headsStaticMap = Resources
                .LoadAll<HeadStaticItem>(AssetPaths.HEADS_PATH)
                .OrderBy(x => x.ID)
                .ToDictionary(x => x.Head.Name, x => x);

            _bodiesStaticMap = Resources
                .LoadAll<BodyStaticItem>(AssetPaths.BODIES_PATH)
                .OrderBy(x => x.ID)
                .ToDictionary(x => x.Body.Name, x => x);

            _armsStaticMap = Resources
                .LoadAll<ArmsStaticItem>(AssetPaths.ARMS_PATH)
                .OrderBy(x => x.ID)
                .ToDictionary(x => x.Arms.Name, x => x);

            _legStaticMap = Resources
                .LoadAll<LegStaticItem>(AssetPaths.LEGS_PATH)
                .OrderBy(x => x.ID)
                .ToDictionary(x => x.Legs.Name, x => x);

        }
    }
}
