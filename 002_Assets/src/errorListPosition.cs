/*
 * Holds a position index and result strings, with no behaviour.
 */
using UnityEngine;

public class ErrorListPosition : MonoBehaviour {

	public int position;
	public string[] results;
}
