using UnityEngine;
using System.Collections;

/// <summary>
/// Rocket. When its short forward ray meets a solid block, it clears that block, shows an effect
/// and then removes itself.
/// </summary>
public class rocketControl : MonoBehaviour {
    public GameObject _efekt;
    // Use this for initialization
    void Start () {
	
	}
	
    IEnumerator Explode(Vector3i pos)
    {
        GameObject patla = Instantiate(_efekt, transform.position, Quaternion.identity) as GameObject;
        Destroy(patla,2);
        // The block is removed half a second after the effect appears.
        yield return new WaitForSeconds(0.5f);
        Map map = Map.instance;
        MapBuilder.SetBlockAndRebuild(map, pos, default(DataBlock));
        // The rocket lives until the end of the frame so the rebuild finishes first.
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }

	// Update is called once per frame
	void Update () {

        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        Ray aRay = new Ray(transform.position, fwd);


        Vector3i pos, axis;
        // The first solid hit starts Explode once; this script is then disabled, so the ray is no
        // longer cast during the 0.5 s wait.
        bool hit = MapRayIntersection.Raycast(Map.instance, aRay, 1f, out pos, out axis);

        if (hit)
        {
            Block b = Map.instance.GetBlock(pos).block;
            if (b.IsSolid())
            {
                StartCoroutine("Explode", pos);
                enabled = false;
            }
        }
    }

    /// <summary>
    /// Direct contact kills objects tagged "inek" without any explosion.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "inek")
        {
            collision.gameObject.SendMessage("Death", SendMessageOptions.DontRequireReceiver);
        }
    }
}
