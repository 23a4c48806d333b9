/*
 * Tracks the wearable parts of five categories (hats, heads, bodies, arms, legs), merging the
 * static catalogue with the parts the player has opened in saved progress. Initialize must run
 * once, after progress is loaded and PlayerBuilder is registered. It fills the per-category maps
 * and resolves the five equipped parts to instances in them. Callers then select a part, which is
 * passed to PlayerBuilder.ChangeBodyPart, and can open and equip it, all on those shared
 * instances. WriteProgress copies the equipped and opened parts back into the progress data on
 * save.
 */
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Data.DataTypes.BodyParts;
using Assets.Scripts.Data.StaticData;
using Assets.Scripts.Infrastructure.Services.BodyPartServiceFolder;
using Assets.Scripts.Infrastructure.Services.Builders;
using Assets.Scripts.Infrastructure.Services.ProgressServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using Assets.Scripts.Infrastructure.Services.StaticDataServiceFolder;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Infrastructure.Services.BodyPartServiceFolder
{
    public class BodyPartService : IService,
        ISaveWriter
    {
        private BodyPartsData _bodyPartsData;
        private PlayerBuilder _playerBuilder;
        private ProgressService _progressService;
        private StaticDataService _staticService;
        private ServiceLocator _serviceLocator;
        /// <summary>
        /// One entry per category, keyed by the part's runtime type. The values are the same
        /// instances held in the all-parts maps, so flag changes show in both.
        /// </summary>
        private Dictionary<Type, BodyPart> _equipedBodyPartMap = new Dictionary<Type, BodyPart>();

        /// <summary>
        /// Every part of a category by name: fresh copies of the static items, replaced by the
        /// saved object for any part the player has opened.
        /// </summary>
        private Dictionary<string, Hat> _allHatsMap = new Dictionary<string, Hat>();
        private Dictionary<string, Head> _allHeadsMap = new Dictionary<string, Head>();
        private Dictionary<string, Body> _allBodyMap = new Dictionary<string, Body>();
        private Dictionary<string, Arms> _allArmsMap = new Dictionary<string, Arms>();
        private Dictionary<string, Legs> _allLegsMap = new Dictionary<string, Legs>();

        /// <summary>
        /// Opened parts by name. Initialize replaces these from the saved lists, and OpenBodyPart
        /// then adds to them.
        /// </summary>
        private Dictionary<string, Hat> _openedHats = new Dictionary<string, Hat>();
        private Dictionary<string, Head> _openedHeads = new Dictionary<string, Head>();
        private Dictionary<string, Body> _openedBodies = new Dictionary<string, Body>();
        private Dictionary<string, Arms> _openedArms = new Dictionary<string, Arms>();
        private Dictionary<string, Legs> _openedLegs = new Dictionary<string, Legs>();

        /// <summary>
        /// The part currently shown, which may differ from the equipped part of its category. It is
        /// null until the first SelectBodyPart call.
        /// </summary>
        private BodyPart _selectedBodyPart;

        public BodyPartService(ProgressService progressService,
            StaticDataService staticService,
            ServiceLocator serviceLocator, 
            SaveLoadService saveLoadService)
        {
            _progressService = progressService;
            _staticService = staticService;
            _serviceLocator = serviceLocator;

            saveLoadService.RegisterWriter(this);
        }

        /// <summary>
        /// The as casts match because each key holds only a part of its own type. ToList builds new
        /// lists rather than storing the dictionaries themselves.
        /// </summary>
        public void WriteProgress()
        {
            _bodyPartsData.EquipedHat = _equipedBodyPartMap[typeof(Hat)] as Hat;
            _bodyPartsData.EquipedHead = _equipedBodyPartMap[typeof(Head)] as Head;
            _bodyPartsData.EquipedBody = _equipedBodyPartMap[typeof(Body)] as Body;
            _bodyPartsData.EquipedArms = _equipedBodyPartMap[typeof(Arms)] as Arms;
            _bodyPartsData.EquipedLegs = _equipedBodyPartMap[typeof(Legs)] as Legs;

            _bodyPartsData.OpenedArmsList = _openedArms.Values.ToList();
            _bodyPartsData.OpenedLegsList = _openedLegs.Values.ToList();
            _bodyPartsData.OpenedHatsList = _openedHats.Values.ToList();
            _bodyPartsData.OpenedHeadsList = _openedHeads.Values.ToList();
            _bodyPartsData.OpenedBodiesList = _openedBodies.Values.ToList();
        }

        public void Initialize()
        {
            _bodyPartsData = _progressService.GetBodyPartsData();
            _playerBuilder = _serviceLocator.GetService<PlayerBuilder>();

            MergeBodyParts();

            // Equipped parts are looked up by name in the merged maps, so the equipped map holds
            // the shared instance and not the separate EquipedX object. A saved name missing from
            // a map throws KeyNotFoundException, and a second Initialize call throws on these Add
            // calls.
            _equipedBodyPartMap.Add(_bodyPartsData.EquipedHat.GetType(), _allHatsMap[_bodyPartsData.EquipedHat.Name]);
            _equipedBodyPartMap.Add(_bodyPartsData.EquipedHead.GetType(), _allHeadsMap[_bodyPartsData.EquipedHead.Name]);
            _equipedBodyPartMap.Add(_bodyPartsData.EquipedBody.GetType(), _allBodyMap[_bodyPartsData.EquipedBody.Name]);
            _equipedBodyPartMap.Add(_bodyPartsData.EquipedArms.GetType(), _allArmsMap[_bodyPartsData.EquipedArms.Name]);
            _equipedBodyPartMap.Add(_bodyPartsData.EquipedLegs.GetType(), _allLegsMap[_bodyPartsData.EquipedLegs.Name]);
        }

        /// <summary>
        /// TPart must be exactly one of the five category types. The base BodyPart or any other
        /// type is not a key and throws.
        /// </summary>
        public TPart GetEquipedBodyPart<TPart>() where TPart : BodyPart
        {
            return _equipedBodyPartMap[typeof(TPart)] as TPart;
        }

        /// <summary>
        /// Switching to a different category first puts the previous category back to its equipped
        /// part, so only one category differs from the equipped set at a time. Example: selecting
        /// hat A, then head B, makes the builder show the equipped hat again and then head B.
        /// Selecting hat C after hat A just replaces A.
        /// </summary>
        public void SelectBodyPart(BodyPart bodyPart)
        {
            if (_selectedBodyPart != null && _selectedBodyPart.GetType() != bodyPart.GetType())
            {
                _playerBuilder.ChangeBodyPart(_equipedBodyPartMap[_selectedBodyPart.GetType()]);
            }

            _selectedBodyPart = bodyPart;
            _playerBuilder.ChangeBodyPart(_selectedBodyPart);
        }

        public void OpenBodyPart()
        {
            // Acts only on a selected part that is not yet opened, so this path never adds a
            // duplicate name to the opened dictionaries. The instance changed is the one found by
            // name in the all-parts map.
            if (_selectedBodyPart != null && _selectedBodyPart.IsOpened == false)
            {
                BodyPart modifyBodyPart = GetSelectedBodyPart();

                modifyBodyPart.IsOpened = true; 
                AddBodyPartToOpenedMap(modifyBodyPart);
            }
        }

        public void EquipBodyPart()
        {
            // The part must be opened and not already equipped. The previous part of the same
            // category loses its equipped flag before the new one takes its slot.
            if (_selectedBodyPart != null && 
                _selectedBodyPart.IsEquiped == false &&
                _selectedBodyPart.IsOpened == true) 
            {
                _equipedBodyPartMap[_selectedBodyPart.GetType()].IsEquiped = false;
                _equipedBodyPartMap[_selectedBodyPart.GetType()] = _selectedBodyPart;
                _equipedBodyPartMap[_selectedBodyPart.GetType()].IsEquiped = true;
            }
        }

        private void AddBodyPartToOpenedMap(BodyPart bodyPart)
        {
            if (bodyPart is Hat)
            {
                _openedHats.Add(bodyPart.Name, bodyPart as Hat);
            }
            else if (_selectedBodyPart is Head)
            {
                _openedHeads.Add(bodyPart.Name, bodyPart as Head);
            }
            else if (_selectedBodyPart is Body)
            {
                _openedBodies.Add(bodyPart.Name, bodyPart as Body);
            }
            else if (_selectedBodyPart is Arms)
            {
                _openedArms.Add(bodyPart.Name, bodyPart as Arms);
            }
            else if (_selectedBodyPart is Legs)
            {
                _openedLegs.Add(bodyPart.Name, bodyPart as Legs);
            }
        }

        /// <summary>
        /// Maps the selection to the instance stored by name in its category map. Returns null for
        /// a type outside the five categories.
        /// </summary>
        private BodyPart GetSelectedBodyPart()
        {
            if (_selectedBodyPart is Hat)
            {
                return _allHatsMap[_selectedBodyPart.Name];
            }
            else if (_selectedBodyPart is Head)
            {
                return _allHeadsMap[_selectedBodyPart.Name];
            }
            else if (_selectedBodyPart is Body)
            {
                return _allBodyMap[_selectedBodyPart.Name];
            }
            else if (_selectedBodyPart is Arms)
            {
                return _allArmsMap[_selectedBodyPart.Name];
            }
            else if (_selectedBodyPart is Legs)
            {
                return _allLegsMap[_selectedBodyPart.Name];
            }
            return null;
        }

        /// <summary>
        /// These return the live dictionaries, so any change a caller makes alters the service's
        /// own state.
        /// </summary>
        public Dictionary<string, Hat> GetHatMap() { return _allHatsMap; }    
        public Dictionary<string, Head> GetHeadMap() { return _allHeadsMap; }    
        public Dictionary<string, Body> GetBodyMap() { return _allBodyMap; }    
        public Dictionary<string, Arms> GetArmsMap() { return _allArmsMap; }    
        public Dictionary<string, Legs> GetLegsMap() { return _allLegsMap; }

        private void MergeBodyParts()
        {
            MergeStaticAndPersistentDataHat();
            MergeStaticAndPersistentDataHead();
            MergeStaticAndPersistentDataBody();
            MergeStaticAndPersistentDataArms();
            MergeStaticAndPersistentDataLegs();
        }

        private void MergeStaticAndPersistentDataHat()
        {
            // ToDictionary throws ArgumentException if the saved list holds two parts with the
            // same name.
            _openedHats = _bodyPartsData.OpenedHatsList.ToDictionary(x => x.Name, x => x);

            foreach (HatStaticItem staticItem in _staticService.GetHatItemMap().Values)
                _allHatsMap.Add(staticItem.Hat.Name, new Hat(staticItem.Hat));

            // Overwriting after the static pass lets the saved object, with its IsOpened and
            // IsEquiped flags, replace the fresh copy. Example: static hats A and B with saved
            // opened B give a new A and the saved B. A saved name absent from the catalogue is
            // still added.
            foreach (Hat openedItem in _openedHats.Values)
                _allHatsMap[openedItem.Name] = openedItem;
        }

        private void MergeStaticAndPersistentDataHead()
        {
            // Same merge as for hats: saved opened heads replace the fresh catalogue copies by
            // name.
            _openedHeads = _bodyPartsData.OpenedHeadsList.ToDictionary(x => x.Name, x => x);

            foreach (HeadStaticItem staticItem in _staticService.GetHeadItemMap().Values)
                _allHeadsMap.Add(staticItem.Head.Name, new Head(staticItem.Head));

            foreach (Head openedItem in _openedHeads.Values)
                _allHeadsMap[openedItem.Name] = openedItem;
        }

        private void MergeStaticAndPersistentDataBody()
        {
            _openedBodies = _bodyPartsData.OpenedBodiesList.ToDictionary(x => x.Name, x => x);

            foreach (BodyStaticItem staticItem in _staticService.GetBodyItemMap().Values)
                _allBodyMap.Add(staticItem.Body.Name, new Body(staticItem.Body));

            foreach (Body openedItem in _openedBodies.Values)
                _allBodyMap[openedItem.Name] = openedItem;
        }

        private void MergeStaticAndPersistentDataArms()
        {
            _openedArms = _bodyPartsData.OpenedArmsList.ToDictionary(x => x.Name, x => x);

            foreach (ArmsStaticItem staticItem in _staticService.GetArmsItemMap().Values)
                _allArmsMap.Add(staticItem.Arms.Name, new Arms(staticItem.Arms));

            foreach (Arms openedItem in _openedArms.Values)
                _allArmsMap[openedItem.Name] = openedItem;
        }

        private void MergeStaticAndPersistentDataLegs()
        {
            _openedLegs = _bodyPartsData.OpenedLegsList.ToDictionary(x => x.Name, x => x);

            foreach (LegStaticItem staticItem in _staticService.GetLegItemMap().Values)
                _allLegsMap.Add(staticItem.Legs.Name, new Legs(staticItem.Legs));

            foreach (Legs openedItem in _openedLegs.Values)
                _allLegsMap[openedItem.Name] = openedItem;
        }
    }
}
