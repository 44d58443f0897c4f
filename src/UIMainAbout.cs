/*
 * Only holds the about view's tweener in tp, which is set from outside. It has no logic of its
 * own.
 */
using UnityEngine;

public class UIMainAbout : MonoBehaviour
{
	public UITweener tp;
}
