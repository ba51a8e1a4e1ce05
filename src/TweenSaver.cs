/*
 * A component that only stores a UITween reference in its tween field.
 */
using UnityEngine;

public class TweenSaver : MonoBehaviour
{
	public UITween tween;

	public TweenSaver(){
	
	}
}
