/*
 * Colours the label on this object with the configured score colour when it wakes.
 */
using UnityEngine;

namespace Navigation
{
    public class NavigationScore : MonoBehaviour
    {
        private void Awake()
        {
            UILabel score = GetComponent<UILabel>();
            score.color = NavigationConfig.Instance.ScoreColor;
        }
    }
}
