/*
 * Opens a chest on click. On Fire1 a ray is cast from the mouse; a hit on this object tagged
 * Sandik within 3 units while closed marks it open and broadcasts SandikAc. The event manager
 * hears only the first opening. Moving over 3 units from the player closes it again.
 */
using UnityEngine;

public class SandikControl : MonoBehaviour
{
	private bool _open = false;
	private Transform _player;
	private bool _fistOpen = true;
	
	
    void Start ()
    {
		
        // An object tagged Player must exist at Start, since Update reads _player every frame.
        _player = GameObject.FindGameObjectWithTag("Player").transform;
		
    }
	
    void Update ()
    {
        float distance = Vector3.Distance(transform.position, _player.position);

        if (distance > 3 && _open)
            _open = false;

        if (ControlFreak2.CF2Input.GetButtonDown ("Fire1")) 
		{ 
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast (ray, out hit)) {

				// hit.distance is measured from the camera, not from the player.
				if (hit.collider.tag == "Sandik" && hit.collider.gameObject == gameObject && hit.distance <=3 && !_open) {
					_open = true;
					if(_open)
					{
						gameObject.BroadcastMessage("SandikAc", SendMessageOptions.DontRequireReceiver);
						if(_fistOpen)
						{
							GameObject _tempEventManager = GameObject.FindGameObjectWithTag("eventManager");
							if(_tempEventManager)
								_tempEventManager.BroadcastMessage("SendEventChest", "Opened", SendMessageOptions.DontRequireReceiver);
							
							_fistOpen = false;
						}
					}
				}
			}
		}
			
			
		        
        
    }
}
