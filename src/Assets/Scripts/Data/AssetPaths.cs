/*
 * Holds string constants naming asset locations, grouped as interface screens, background audio,
 * static data, player character objects, shop item collections and the main menu camera, so that
 * each location is written in one place and other code reads it from here.
 */
namespace Assets.Scripts.Data
{
    public static class AssetPaths
    {
        /// <summary>
        /// Each value is a slash-separated relative path with no file extension, so moving or
        /// renaming an asset means changing its string here.
        /// </summary>
        public const string HUD = "UI/HUD";
        public const string UI_ROOT = "UI/UIRoot";
        public const string MAIN_MENU = "UI/MainMenu";
        public const string SHOP_PAGE = "UI/Shop/ShopPage";
        public const string SHOP_ROW = "UI/Shop/ShopRow";
        public const string SHOP_ITEM = "UI/Shop/ShopItemButton";

        public const string MUSIC = "Audio/BackgroundAudio";


        public const string PLAYER_STATIC_DATA = "StaticData/Player/PlayerStaticData";
        public const string SETTING_STATIC_DATA = "StaticData/Settings/SettingStaticData";
        public const string LEVEL_STATIC_DATA = "StaticData/Levels/Levels";

        public const string CAMERA = "Character/Player/CameraManager";
        public const string PLAYER = "Character/Player/Player";
        public const string PLAYER_FOR_SHOP = "Character/Player/PlayerForShop";

        public const string HATS_PATH = "StaticData/ShopItems/Hats";
        public const string HEADS_PATH = "StaticData/ShopItems/Heads";
        public const string BODIES_PATH = "StaticData/ShopItems/Bodies";
        public const string ARMS_PATH = "StaticData/ShopItems/Arms";
        public const string LEGS_PATH = "StaticData/ShopItems/Legs";

        public const string MAIN_MENU_CAMERA = "Camera/MainMenuCamera";
    }
}
