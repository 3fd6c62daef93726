/*
 * Hides the lock overlay of each gun whose pref is 1. LockState is public so the check can run
 * again later. It only hides overlays and never shows one again.
 */
using UnityEngine;

public class ShootingGunLock : MonoBehaviour
{

		public Transform LockMachinegun;
		public Transform LockShotgun;

		void Start ()
		{
				LockState ();
		}

		public void LockState ()
		{

				if (PlayerPrefs.GetInt ("machinegunlock") == 1) {
						LockMachinegun.gameObject.SetActive (false);
				}
				if (PlayerPrefs.GetInt ("shotgunlock") == 1) {
						LockShotgun.gameObject.SetActive (false);
				}
		}
}
