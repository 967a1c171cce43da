/*
 * Awards bonus distance when the player passes close to this object. Each frame, while the player
 * is alive, the distance between them picks one of four bands, and each band pays at most once per
 * object. Closer bands pay more, and every payout replays a matching popup under CameraPoint's
 * Addminutetxet.
 */
using UnityEngine;

public class TreeAddMinute : MonoBehaviour
{
    GameObject player;

    GameObject CameraPoint;
    int playerMinute;
    Transform minutetable;
    Transform a;
    Transform b;
    Transform c;
    Transform d;

    /// <summary>
    /// One flag per band, cleared on its first payout so that band never pays again for this
    /// object.
    /// </summary>
    bool isa = true;
    bool isb = true;
    bool isc = true;
    bool isd = true;
    void Start()
    {
        player = GameObject.Find("Player");

        CameraPoint = GameObject.Find("CameraPoint");
        minutetable = CameraPoint.transform.Find("Addminutetxet");
        a = minutetable.Find("10");
        b = minutetable.Find("25");
        c = minutetable.Find("50");
        d = minutetable.Find("100");
    }
    void Update()
    {
        AddMinute();
    }
    private void AddMinute()
    {
        if (!player.GetComponent<MyPlayer>().isdie)
        {
            float dis = Vector3.Distance(transform.position, player.transform.position);
            // Under 3.9 gives 100, 3.9 to 4.3 gives 50, 4.3 to 6.1 gives 25 and 6.1 to 8 gives 10.
            // Exactly 3.9, 4.3 or 6.1, or 8 and beyond, gives nothing. A player caught in each
            // band on the way in, with a closest distance of 4.0, collects 10 + 25 + 50 = 85.
            if (dis < 3.9f)
            {

                if (isd)
                {
                    isd = false;
                    // Turning the popup off first lets it restart when it is still showing from an
                    // earlier payout.
                    if (d.gameObject.activeInHierarchy)
                    {
                        d.gameObject.SetActive(false);
                    }
                    d.gameObject.SetActive(true);
                    player.GetComponent<MyPlayer>().playerMinute = player.GetComponent<MyPlayer>().playerMinute + 100;
                }

            }
            else if (dis < 4.3f && dis > 3.9f)
            {
                    
                if (isc)
                {
                        
                    isc = false;
                    if (c.gameObject.activeInHierarchy)
                    {
                        c.gameObject.SetActive(false);
                    }
                    c.gameObject.SetActive(true);
                    player.GetComponent<MyPlayer>().playerMinute = player.GetComponent<MyPlayer>().playerMinute + 50;
                }

            }
            else if (dis < 6.1f && dis > 4.3f)
            {

                if (isb)
                {
                    isb = false;
                    if (b.gameObject.activeInHierarchy)
                    {
                        b.gameObject.SetActive(false);
                    }
                    b.gameObject.SetActive(true);
                    player.GetComponent<MyPlayer>().playerMinute = player.GetComponent<MyPlayer>().playerMinute + 25;
                }

            }
            else if (dis < 8f && dis > 6.1f)
            {

                if (isa)
                {
                    isa = false;
                    if (a.gameObject.activeInHierarchy)
                    {
                        a.gameObject.SetActive(false);
                    }
                    a.gameObject.SetActive(true);
                    player.GetComponent<MyPlayer>().playerMinute = player.GetComponent<MyPlayer>().playerMinute + 10;
                }


            }

            else
            {
                return;

            }

        }

    }
}
