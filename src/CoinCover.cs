/*
 * Forwards EarnCoin to the linked Coin so that another object can trigger it.
 */
using UnityEngine;

public class CoinCover : MonoBehaviour
{
    [SerializeField] private Coin Coin;

    public void EarnCoin()
    {
        Coin.EarnCoin();
    }
}
