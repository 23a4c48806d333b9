/*
 * Full-screen loading overlay that stays alive across scene loads. Show turns it on at once, and
 * Hide fades the curtain out in steps of 0.1 alpha before turning it off.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Logic.UI.LoadingScreenFolder
{
    public class LoadingScreen : MonoBehaviour
    {
        [SerializeField] private GameObject _screen;

        public CanvasGroup Curtain;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public void Show()
        {
            _screen.SetActive(true);
        }

        public void Hide()
        {
            StartCoroutine(HideRoutine());
        }

        public IEnumerator HideRoutine()
        {
            while (Curtain.alpha > 0)
            {
                Curtain.alpha -= 0.1f;
                yield return new WaitForSeconds(0.01f);
            }

            _screen.SetActive(false);
            // Alpha is restored to 1 so that the next Show starts fully opaque.
            Curtain.alpha = 1f;
        }
    }
}
