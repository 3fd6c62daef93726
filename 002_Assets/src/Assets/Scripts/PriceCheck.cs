/*
 * Holds five price labels assigned in the inspector; Start does nothing.
 */
using UnityEngine;

public class PriceCheck : MonoBehaviour
{
		public TextMesh Price1;
		public TextMesh Price2;
		public TextMesh Price3;
		public TextMesh Price4;
		public TextMesh Price5;

		void Start ()
		{
		}
}
