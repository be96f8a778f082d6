/*
 * Moves a fired arrow. For 0.1 s it is pushed along the camera's forward direction; after that it
 * grows heavier and pitches down. Each frame, a 1-unit ray ahead kills anything tagged "inek", and
 * hitting a map block clears that block and destroys the arrow.
 */
using UnityEngine;

public class ok : MonoBehaviour {
    private Vector3 yon;
    public LayerMask maske;
    public Transform firePoint;
    public Transform efekt;
    private float sure = 0.1f;
	// Update is called once per frame
	void Update () {
        Map map = Map.instance;
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        Ray aRay = new Ray(transform.position, fwd);

        RaycastHit hit;

        if (Physics.Raycast(transform.position, fwd, out hit, 1f) && hit.transform.tag == "inek") {
            hit.collider.SendMessage("Death", SendMessageOptions.DontRequireReceiver);
        }

        Vector3i pos, axis;
        bool hitBool = MapRayIntersection.Raycast(Map.instance, aRay, 1f, out pos, out axis);

        if (hitBool)
        {
            // Writing the default DataBlock clears the hit cell.
            MapBuilder.SetBlockAndRebuild(map, pos, default(DataBlock));
            Destroy(this.gameObject);
        }
        
        if (sure > 0)
        {
            sure -= Time.deltaTime;
            Vector3 fwd3 = Camera.main.transform.TransformDirection(Vector3.forward);

            // The force follows the camera, not the arrow, so turning during the first 0.1 s
            // steers it.
            GetComponent<Rigidbody>().AddForce(fwd3 * 500);
        }
        else
        {
            // Mass grows by 0.5 per second while the arrow tilts 30 degrees per second about world
            // right.
            GetComponent<Rigidbody>().mass += Time.deltaTime / 2;
            transform.Rotate(Vector3.right * Time.deltaTime * 30, Space.World);

        }
    }
}
