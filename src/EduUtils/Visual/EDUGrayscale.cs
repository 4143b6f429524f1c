using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Greys the object's sprites, its children's included, to show it is locked.
    /// </summary>
    public class EDUGrayscale : MonoBehaviour
    {
        private void Start()
        {
            GetComponent<SpriteRenderer>().SetColorWithChildren(Color.gray);
        }
    }
}
