/*
 * Singleton front for the guide overlay. OpenGuidePage opens the guide page asynchronously, finds
 * its UIGuide by the "Guide" tag, and can highlight a transform and select a guide step. The other
 * methods pass calls on to that UIGuide. They return quietly while no UIGuide has been found, so
 * calling them before the page opens does nothing.
 */
using Game.Cfg;
using PFramework;
using Singleton;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Velrafen
{
    public class GuideManager : CSharpSingleton<GuideManager>
    {
        private UIGuide _uiGuide;
        private bool _isOpen;

        public void Init()
        {
        }

        public async void OpenGuidePage(Transform trans = null, GuideType guide = GuideType.Null)
        {
            await Peach.OpenPageAsync("Guide/Prefabs/UIGuide");
            // The tag lookup comes after the await because the page must be loaded before its
            // object can be found.
            _uiGuide = GameObject.FindGameObjectWithTag("Guide").GetComponent<UIGuide>();
            if (trans != null)
            {
                _uiGuide.AddTransform(trans, guide);
            }

            if (guide != GuideType.Null)
            {
                _uiGuide.UpdatePage(guide);
            }
            _isOpen = true;
        }

        public void UpdateGuidePage()
        {
            if (_uiGuide == null)
                return;
            
            _uiGuide.UpdatePage();
        }


        public void RestoreTransform()
        {
            if (_uiGuide == null)
                return;
            _uiGuide.RestoreTransform();
        }

        public void CloseGuide()
        {
            if (_uiGuide == null)
            {
                return;
            }

            _isOpen = false;
            // The transform is restored before closing, so a highlighted object returns to its
            // place before the overlay goes away.
            _uiGuide.RestoreTransform();
            _uiGuide.Close();
        }
    }
}
