/*
 * Empty MonoBehaviour whose Start, Update and Main hooks do nothing.
 */
using UnityEngine;

[System.Serializable]
public class Clock_script : MonoBehaviour {

	public virtual void Start () {}
	public virtual void Update () {}
	public virtual void Main () {}
}
