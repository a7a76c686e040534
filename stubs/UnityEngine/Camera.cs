// Stand-in for Unity's UnityEngine.Camera: an orthographic camera centred on its position, one world unit per
// screen pixel.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float UnitsPerPixel = 1f;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
                centre.y + (position.y - Screen.height / 2f) * UnitsPerPixel, centre.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3((position.x - centre.x) / UnitsPerPixel + Screen.width / 2f,
                (position.y - centre.y) / UnitsPerPixel + Screen.height / 2f, position.z - centre.z);
        }
    }
}
