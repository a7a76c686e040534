/*
 * When the role button is clicked, moves a click effect to the pointer position and plays a
 * particle system.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using PFramework;

namespace Velrafen
{
    public class RoleBtn : MonoBehaviour
    {
       public Button btnRole;
       public Transform clickEffect;
       public ParticleSystem particle;

       private Vector3 _offset;
        
        private void Awake()
        {
            // Input.mousePosition is measured from the bottom-left corner. Adding minus half the
            // screen size gives coordinates centred on the screen; for example, on 1920×1080 a
            // click at (960, 540) becomes (0, 0). This matches localPosition when the parent's
            // origin is at the screen centre with unit scale.
            _offset = new Vector3(Screen.width * -0.5f , Screen.height* -0.5f ,0);
            btnRole.AddButtonClick(OnRoleClick, this);
        }

        private void OnRoleClick()
        {
            clickEffect.localPosition = Input.mousePosition + _offset;
            particle.Play();
        }
    }
}
