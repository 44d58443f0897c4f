/*
 * Only holds the help view's tweener in tp, which is set from outside. It has no logic of its own.
 */
using UnityEngine;

public class UIMainHelp : MonoBehaviour
{
	public UITweener tp;
}
