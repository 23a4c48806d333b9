/*
 * Creates the player, or a shop preview dummy, and dresses it with the equipped body parts, each
 * instantiated at a matching place component inside it. Build also creates the camera, constructs
 * PlayerManager and CameraManager with each other, and moves the player to the current level's
 * saved position. Both build paths overwrite _currentPlayer, which GetPlayer returns and on which
 * SpawnBodyParts and ChangeBodyPart work. Spawning maps each part's runtime type to its place, so
 * ChangeBodyPart can later swap one part, or both arms or both legs, without searching the
 * hierarchy.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Data;
using Assets.Scripts.Data.DataTypes.BodyParts;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using Assets.Scripts.Infrastructure.Services.BodyPartServiceFolder;
using Assets.Scripts.Infrastructure.Services.GameControlServicefolder;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using Assets.Scripts.Infrastructure.Services.StaticDataServiceFolder;
using Assets.Scripts.Logic;
using Assets.Scripts.Logic.BodyPartsPlace;
using UnityEngine;
using static UnityEngine.Object;

namespace Assets.Scripts.Infrastructure.Services.Builders
{

public class PlayerBuilder : IBuilder
{
    private Factory _factory;
    private LevelService _levelService;
    private SettingService _settingService;
    private BodyPartService _bodyPartService;
    private StaticDataService _staticService;
    private GameControlService _gameControlService;
    private GameObject _currentPlayer;
    /// <summary>
    /// Maps a spawned part's runtime type to the place it was created under; cleared and refilled
    /// on every spawn pass.
    /// </summary>
    private Dictionary<Type, IBodyPart> _bodyPartPlaces = new Dictionary<Type, IBodyPart>();

    public PlayerBuilder(Factory factory, BodyPartService bodyPartService, StaticDataService staticDataService, GameControlService gameControlService, LevelService levelService, SettingService settingService)
    {
        _factory = factory;
        _bodyPartService = bodyPartService;
        _staticService = staticDataService;
        _gameControlService = gameControlService;
        _levelService = levelService;
        _settingService = settingService;
    }

    public GameObject Build()
    {
        GameObject cameraManager = _factory.Create(AssetPaths.CAMERA);
        _currentPlayer = _factory.Create(AssetPaths.PLAYER);
        var playerManager = _currentPlayer.GetComponent<PlayerManager>();
        CameraManager camManager = cameraManager.GetComponent<CameraManager>();
        // The player and camera managers are constructed with references to each other, so both
        // objects are created before either Construct call.
        playerManager.Construct(camManager, _factory, _gameControlService, _levelService, _settingService);
        camManager.Construct(playerManager, _settingService);

        SpawnBodyParts();


        _currentPlayer.transform.position = _levelService.GetCurrentLevel().SavedPosition.ToVector3();

        return _currentPlayer;
    }

    public GameObject BuildForShop()
    {
        // The shop dummy gets no camera or managers; it is placed at the main-menu spawn position
        // from static player data.
        _currentPlayer = _factory.Create(AssetPaths.PLAYER_FOR_SHOP, _staticService.GetPlayerStaticData().MainMenuSpawnPosition);
        SpawnBodyParts();


        return _currentPlayer;
    }



    public GameObject GetPlayer() =>
        _currentPlayer;

    /// <summary>
    /// Destroys the model under the matching place and creates the new one at that place's position
    /// and rotation. Each place must already hold a child, because GetChild(0) is called without a
    /// check.
    /// </summary>
    public void ChangeBodyPart(Data.DataTypes.BodyPart bodyPart)
    {
        // Arms and Legs are pairs: one Arms value replaces both arm models, found under the
        // LeftArm and RightArm types recorded while spawning.
        if (bodyPart.GetType() == typeof(Arms))
        {
            var arms = bodyPart as Arms;

            var leftArmPlace = _bodyPartPlaces[typeof(LeftArm)] as LeftArmPlace;
            Destroy(leftArmPlace.transform.GetChild(0).gameObject);
            GameObject leftArm = _factory.Create(arms.LeftArm.Path, leftArmPlace.transform, leftArmPlace.transform.position);
            leftArm.transform.rotation = leftArmPlace.transform.rotation;

            var rightArmPlace = _bodyPartPlaces[typeof(RightArm)] as RightArmPlace;
            Destroy(rightArmPlace.transform.GetChild(0).gameObject);
            GameObject rightArm = _factory.Create(arms.RightArm.Path, rightArmPlace.transform, rightArmPlace.transform.position);
            rightArm.transform.rotation = rightArmPlace.transform.rotation;
        }
        else if (bodyPart.GetType() == typeof(Legs))
        {
            Legs legs = bodyPart as Legs;

            var leftLegPlace = _bodyPartPlaces[typeof(LeftLeg)] as LeftLegPlace;
            Destroy(leftLegPlace.transform.GetChild(0).gameObject);
            GameObject leftLeg = _factory.Create(legs.LeftLeg.Path, leftLegPlace.transform, leftLegPlace.transform.position);
            leftLeg.transform.rotation = leftLegPlace.transform.rotation;

            var rightLegPlace = _bodyPartPlaces[typeof(RightLeg)] as RightLegPlace;
            Destroy(rightLegPlace.transform.GetChild(0).gameObject);
            GameObject rightLeg = _factory.Create(legs.RightLeg.Path, rightLegPlace.transform, rightLegPlace.transform.position);
            rightLeg.transform.rotation = rightLegPlace.transform.rotation;
        }
        else
        {
            // Any other part is looked up by its own runtime type, which must be one recorded by
            // SpawnBodyParts, or the dictionary lookup throws KeyNotFoundException.
            var place = _bodyPartPlaces[bodyPart.GetType()] as BodyPartPlace;

            Destroy(place.transform.GetChild(0).gameObject);
            GameObject bodyPartObject = _factory.Create(bodyPart.Path, place.transform, place.transform.position);
            bodyPartObject.transform.rotation = place.transform.rotation;
        }
    }


    private void SpawnBodyParts()
    {
        // Clearing first drops places belonging to a previously built object, so the map only
        // points into _currentPlayer.
        _bodyPartPlaces.Clear();

        SpawnBodyPart<HatPlace>(_bodyPartService.GetEquipedBodyPart<Data.DataTypes.Hat>());
        SpawnBodyPart<HeadPlace>(_bodyPartService.GetEquipedBodyPart<Head>());
        SpawnBodyPart<BodyPlace>(_bodyPartService.GetEquipedBodyPart<Data.DataTypes.BodyParts.Body>());
        // Arms and Legs are each one equipped item whose two halves are spawned separately into
        // left and right places.
        SpawnBodyPart<LeftArmPlace>(_bodyPartService.GetEquipedBodyPart<Arms>().LeftArm);
        SpawnBodyPart<RightArmPlace>(_bodyPartService.GetEquipedBodyPart<Arms>().RightArm);
        SpawnBodyPart<LeftLegPlace>(_bodyPartService.GetEquipedBodyPart<Legs>().LeftLeg);
        SpawnBodyPart<RightLegPlace>(_bodyPartService.GetEquipedBodyPart<Legs>().RightLeg);
    }

    /// <summary>
    /// Finds the first TPlace under the current player, replaces its existing model if it has one,
    /// and registers the place under the part's runtime type.
    /// </summary>
    private void SpawnBodyPart<TPlace>(Data.DataTypes.BodyPart bodyPart) where TPlace : BodyPartPlace
    {
        var place = _currentPlayer.GetComponentInChildren<TPlace>();
        if (place.transform.childCount != 0)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old child is still
            // present while the new one is created.
            Destroy(place.transform.GetChild(0).gameObject);
        }

        GameObject instance = _factory.Create(bodyPart.Path, place.transform, place.transform.position);
        instance.transform.rotation = place.transform.rotation;



        // If two parts share a runtime type, the place registered first is kept.
        if (_bodyPartPlaces.ContainsKey(bodyPart.GetType()))
        {
            return;
        }

        _bodyPartPlaces.Add(bodyPart.GetType(), place);
    }

}
}
