/*
 * Marks a shop page and carries its name as a public field.
 */
using UnityEngine;

namespace Assets.Scripts.Logic.UI.Shop
{
    public class ShopPage : MonoBehaviour
    {
        public string PageName;
    }
}
