// Plain stand-in of DOTween's hidden DOTweenComponent for the .NET build: the player loop calls its
// Update each frame, which advances every live tween by Time.deltaTime.
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
