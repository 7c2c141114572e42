using UnityEngine;

public class FetchControlHelp_forSpesificJoy : MonoBehaviour {

	public void SetPlayerNro (int playerNro) {		// this hint shows the button of pad playerNro (1..4)
		FetchControlHelp help = GetComponent<FetchControlHelp>();
		help.joypadControllerNros = new int[] { playerNro };
		help.CheckSystem();
	}
}
