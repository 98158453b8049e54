using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// 底部按鈕组
/// </summary>
public class Panel_MainDownBtn : MonoBehaviour
{

}
