using UnityEngine;

public class TestForInternet : MonoBehaviour {

	/// <summary>
	/// Both LAN and carrier data count as reachable. Any other state returns false.
	/// </summary>
	public static bool IsInternetReachable(){ //true if there is internet
		switch (Application.internetReachability){
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			return true;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			return true;
		default:	//no internet
			return false;
		}
	}
}
