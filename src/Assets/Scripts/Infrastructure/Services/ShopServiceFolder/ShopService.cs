/*
 * Turns the body parts known to BodyPartService into priced shop items, builds one UI page of item
 * buttons per part category, and routes page switching, selection, buying and equipping.
 * CreateShopItems must run before CreateShopPages, which also needs Localization.DefineLanguage to
 * have filled the page titles. Selecting an item tells BodyPartService which part is selected, and
 * BuyItem and EquipItem then act on that part without passing it. Money goes through BankService,
 * and the events let UI views follow page and item changes.
 */
using Assets.Scripts.Data;
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Data.ShopData;
using Assets.Scripts.Data.StaticData;
using Assets.Scripts.Infrastructure.Services.BankServiceFolder;
using Assets.Scripts.Infrastructure.Services.BodyPartServiceFolder;
using Assets.Scripts.Infrastructure.Services.LocalizationService;
using Assets.Scripts.Infrastructure.Services.ProgressServiceFolder;
using Assets.Scripts.Infrastructure.Services.StaticDataServiceFolder;
using Assets.Scripts.Logic.UI.Shop;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.Services.ShopServiceFolder
{
    public class ShopService : IService
    {
        public event Action<ShopItem> OnSelectItem;
        public event Action<ShopItem> OnChangeEquip;
        public event Action<string> OnPageChange;

        private List<ShopPage> _pages = new List<ShopPage>();

        /// <summary>
        /// One map per page, keyed by part name; the hat map feeds the Head page and the head map
        /// feeds the Face page.
        /// </summary>
        private Dictionary<string, ShopItem> _hatShopItem = new Dictionary<string, ShopItem>();
        private Dictionary<string, ShopItem> _headShopItem = new Dictionary<string, ShopItem>();
        private Dictionary<string, ShopItem> _bodyShopItem = new Dictionary<string, ShopItem>();
        private Dictionary<string, ShopItem> _armShopItem = new Dictionary<string, ShopItem>();
        private Dictionary<string, ShopItem> _legShopItem = new Dictionary<string, ShopItem>();

        private int _currentPageNumber;
        private ShopItem _currentItem;
        private Factory _factory;
        private BankService _bankService;
        private BodyPartService _bodyPartService;
        private ProgressService _progressService;
        private StaticDataService _staticDataService;

        public ShopService(StaticDataService staticDataService, ProgressService progressService, BankService bankService, BodyPartService bodyPartService, Factory factory)
        {
            _staticDataService = staticDataService;
            _progressService = progressService;
            _bankService = bankService;
            _bodyPartService = bodyPartService;
            _factory = factory;
        }
        /// <summary>
        /// Each part is paired by name with its static entry for cost and icon; a name missing from
        /// static data throws KeyNotFoundException, and a repeated name throws on Add.
        /// </summary>
        public void CreateShopItems()
        {
            foreach (var item in _bodyPartService.GetHatMap().Values)
            {
                HatStaticItem hatStaticItem = _staticDataService.GetHatItemMap()[item.Name];
                ShopItem shopItem = new ShopItem(item, hatStaticItem.ShopCost, hatStaticItem.Icon);
                _hatShopItem.Add(item.Name, shopItem);
            }
            foreach (var item in _bodyPartService.GetHeadMap().Values)
            {
                HeadStaticItem headStaticItem = _staticDataService.GetHeadItemMap()[item.Name];
                ShopItem shopItem = new ShopItem(item, headStaticItem.ShopCost, headStaticItem.Icon);
                _headShopItem.Add(item.Name, shopItem);
            }
            foreach (var item in _bodyPartService.GetBodyMap().Values)
            {
                BodyStaticItem bodyStaticItem = _staticDataService.GetBodyItemMap()[item.Name];
                ShopItem shopItem = new ShopItem(item, bodyStaticItem.ShopCost, bodyStaticItem.Icon);
                _bodyShopItem.Add(item.Name, shopItem);
            }
            foreach (var item in _bodyPartService.GetArmsMap().Values)
            {
                ArmsStaticItem armsStaticItem = _staticDataService.GetArmsItemMap()[item.Name];
                ShopItem shopItem = new ShopItem(item, armsStaticItem.ShopCost, armsStaticItem.Icon);
                _armShopItem.Add(item.Name, shopItem);
            }
            foreach (var item in _bodyPartService.GetLegsMap().Values)
            {
                LegStaticItem legStaticItem = _staticDataService.GetLegItemMap()[item.Name];
                ShopItem shopItem = new ShopItem(item, legStaticItem.ShopCost, legStaticItem.Icon);
                _legShopItem.Add(item.Name, shopItem);
            }
        }

        public void CreateShopPages(ShopContainerUI shop)
        {
            // Clearing drops only the list's references; page objects made earlier are not
            // destroyed here.
            _pages.Clear();

            _pages.Add(CreateShopPage(PageID.Head, shop, _hatShopItem));
            _pages.Add(CreateShopPage(PageID.Face, shop, _headShopItem));
            _pages.Add(CreateShopPage(PageID.Body, shop, _bodyShopItem));
            _pages.Add(CreateShopPage(PageID.Arms, shop, _armShopItem));
            _pages.Add(CreateShopPage(PageID.Legs, shop, _legShopItem));

            // Page 0 is the Head page, and its localized title is announced at once.
            _currentPageNumber = 0;
            ShopPage shopPage = _pages[_currentPageNumber];
            OnPageChange.Invoke(shopPage.PageName);
        }

        public void DisableShopPages()
        {
            foreach (var page in _pages)
            {
                page.gameObject.SetActive(false);
            }
            // Leaves only the Head page visible, matching index 0 set by CreateShopPages.
            _pages[0].gameObject.SetActive(true);
        }

        public void SelectShopItem(ShopItem shopItem)
        {
            // Clearing the old flag keeps at most one item marked as selected.
            if (_currentItem != null)
            {
                _currentItem.IsSelect = false;
            }
            _currentItem = shopItem;
            _currentItem.IsSelect = true;
            // BuyItem and EquipItem rely on this call, since they act on the part selected here.
            _bodyPartService.SelectBodyPart(_currentItem.BodyPart);
            OnSelectItem?.Invoke(_currentItem);
        }

        public void SwitchNextPage()
        {
            // 4 is the last index of the five pages, so on the Legs page this call does nothing.
            if (_currentPageNumber < 4)
            {
                _pages[_currentPageNumber].gameObject.SetActive(false);
                _currentPageNumber++;
                ShopPage shopPage = _pages[_currentPageNumber];
                shopPage.gameObject.SetActive(true);
                OnPageChange?.Invoke(shopPage.PageName);
            }
        }

        public void SwitchPreviousPage()
        {
            // On page 0 this call does nothing.
            if (_currentPageNumber > 0)
            {
                _pages[_currentPageNumber].gameObject.SetActive(false);
                _currentPageNumber--;
                ShopPage shopPage = _pages[_currentPageNumber];
                shopPage.gameObject.SetActive(true);
                OnPageChange?.Invoke(shopPage.PageName);
            }
        }

        public void BuyItem()
        {
            if (_currentItem != null)
            {
                // The part opens only when the bank reports that the price was spent.
                if(_bankService.TrySpendMoney(_currentItem.Price))
                {
                    _bodyPartService.OpenBodyPart();
                    OnChangeEquip?.Invoke(_currentItem);
                }
            }
        }

        public void EquipItem()
        {
            if (_currentItem != null)
            {
                _bodyPartService.EquipBodyPart();
                OnChangeEquip?.Invoke(_currentItem);
            }
                
        }

        private ShopPage CreateShopPage(PageID pageID, ShopContainerUI shop, Dictionary<string, ShopItem> shopItemMap)
        {
            GameObject shopPageObject = _factory.Create(AssetPaths.SHOP_PAGE, shop.transform);
            List<GameObject> rows = new List<GameObject>();

            // Five rows of five buttons give room for 25 items; a 26th item would ask for rows[5]
            // and throw.
            for (int i = 0; i < 5; i++)
            {
                rows.Add(_factory.Create(AssetPaths.SHOP_ROW, shopPageObject.transform));
            }

            int row = 0;

            for (int i = 0; i < shopItemMap.Count; i++)
            {
                // Starts a new row every fifth item: items 0 to 4 go in row 0, item 5 in row 1,
                // item 12 in row 2.
                if (i % 5 == 0 && i != 0)
                {
                    row++;
                }

                // ElementAt walks the values from the start each time, and button order follows
                // the dictionary's enumeration order.
                ShopItem item = shopItemMap.Values.ElementAt(i);
                GameObject itemButtonObject = _factory.Create(AssetPaths.SHOP_ITEM, rows[row].transform);
                itemButtonObject.GetComponent<ShopItemButton>().Construct(this, item, shop);
            }

            ShopPage shopPage = shopPageObject.GetComponent<ShopPage>();
            shopPage.PageName = NamePage(pageID);
            return shopPage;
        }

        /// <summary>
        /// Returns the localized title for a page; None and any unlisted value give null, and a key
        /// missing from Container throws KeyNotFoundException.
        /// </summary>
        private string NamePage(PageID pageID)
        {
            switch (pageID)
            {
                case PageID.None:
                    return null;
                case PageID.Head:
                    return Localization.Container["HeadPage"];
                case PageID.Face:
                    return Localization.Container["FacePage"];
                case PageID.Body:
                    return Localization.Container["BodyPage"];
                case PageID.Arms:
                    return Localization.Container["ArmPage"];
                case PageID.Legs:
                    return Localization.Container["LegsPage"];
                default:
                    return null;
            }
        }
    }
}
