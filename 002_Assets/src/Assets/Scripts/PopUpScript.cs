using UnityEngine;

public class PopUpScript : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		/// <summary>
		/// Shows or hides the whole GameObject, so its children and components stop or resume with
		/// it.
		/// </summary>
		public void disable ()
		{
				this.gameObject.SetActive (false);
		}

		public void enable ()
		{
				this.gameObject.SetActive (true);
		}
}
