/*
 * Colours the label on this object with the configured title colour when it wakes.
 */
using UnityEngine;

namespace Navigation
{
    public class NavigationTitle : MonoBehaviour
    {
        private void Awake()
        {
            UILabel title = GetComponent<UILabel>();
            title.color = NavigationConfig.Instance.TitleColor;
        }
    }
}
