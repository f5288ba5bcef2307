/*
 * Drives a fired bullet that flies along a world axis picked from the character's direction. Each
 * hit, whether found by contact or by a short raycast ahead, goes through UpdateCollistion. That
 * method ignores the player and stops on kill zones and jump boxes. It also removes destroyable
 * items and dead-zone or obstacle objects, counts vanish-gun use for the current mission, may drop
 * a gift where the object stood, and then destroys the bullet. A timer removes the bullet after
 * DestroyeAfter seconds if nothing did so first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class BulletMove : MonoBehaviour
{
    /// <summary>
    /// Every enabled bullet; OnEnable adds and OnDisable removes.
    /// </summary>
    public static List<BulletMove> Bullets = new List<BulletMove>();
    public LayerMask Mask;
    public GameObject effect;
    public enumCharacterPostion bulletDirection;
    public clsAudio ObjectVanishSound;
    void OnEnable()
    {
        Bullets.Add(this);
    }

    void OnDisable()
    {
        Bullets.Remove(this);
    }

    /// <summary>
    /// Static, so the gift cap counts hits across all bullets.
    /// </summary>
    public static int NumberOfGiftSpawned = 0;

    float Speed = 50F;
    public float DestroyeAfter = 10F;
    // Use this for initialization
    void Start()
    {
        MyCharacterController2 chac = MyCharacterController2.Instacne;

        // Only the axis of travel is set: Forward is +z, Backward -z, Left -x and Right +x, and
        // the other velocity components are kept.
        switch (chac.currentDirection)
        {
            case enumDirection.Forward:
                rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y, Speed);
                break;
            case enumDirection.Backward:
                rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y, -Speed);
                break;
            case enumDirection.Left:
                rigidbody.velocity = new Vector3(-Speed, rigidbody.velocity.y, rigidbody.velocity.z);
                break;
            case enumDirection.Right:
                rigidbody.velocity = new Vector3(Speed, rigidbody.velocity.y, rigidbody.velocity.z);
                break;
        }
        StartCoroutine(DestroyeME());
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        bulletRayCast();
    }

    void bulletRayCast()
    {
        RaycastHit hit;
        Ray ray = new Ray(transform.position, transform.forward);

        // Catches objects on Mask layers up to 5 units ahead of the bullet, in addition to real
        // collisions; the hit point becomes the effect position.
        if (Physics.Raycast(ray, out hit, 5F, Mask))
        {
            UpdateCollistion(hit.collider, hit.point);
        }
    }

  

    void OnCollisionEnter(Collision collision)
    {
        UpdateCollistion(collision.collider,collision.contacts[0].point);
    }

    void OnTriggerEnter(Collider other)
    {


    }

    void UpdateCollistion(Collider cl, Vector3 pos)
    {

        // Captured first, so a gift spawns where the hit object stood even though that object is
        // destroyed below.
        Vector3 ColliderPostion = cl.transform.position;
        Quaternion ColliderRotation = cl.transform.rotation;

        if (cl.tag == "Player")
            return;

        if (cl.tag == "TurnBlockKillZone")
        {
            Destroy(gameObject);
            return;
        }

        // A destroyable item is removed without a return, so the checks below still run and the
        // bullet keeps flying unless one of them stops it.
        if (cl.tag == "Item" && cl.GetComponent<Items>().isDestroyeByBullet)
        {

            // Counts one vanish-gun use only when the current mission asks for it, and creates the
            // tally entry on first use.
            if(  MissionEngine.Instance.CurrentMisstion.ItemsToCollect.Exists(m=>m.Items==enumMisstionTask.UseVanishGun))
            {
              clsItemsToCollect itm=  MyCharacterController2.Instacne.collectedItems.Find(m=>m.Items==enumMisstionTask.UseVanishGun);

                if(itm==null)
                {
                    itm=new clsItemsToCollect();
                    itm.Items=enumMisstionTask.UseVanishGun;

                    MyCharacterController2.Instacne.collectedItems.Add(itm);
                }
                itm.numberOfItemsToCollect++;
                MyCharacterController2.Instacne.UpdateCollectedItemsProgress(enumMisstionTask.UseVanishGun);
            }

            Destroy(cl.gameObject);
        }

        if (cl.GetComponentInParent<JumpBox>())
        {
            Destroy(gameObject);
            return;
        }

        if (MyCharacterController2.Instacne.DeadZones.Exists(m => m == cl.tag) || cl.tag == "Obstical")
        {
            if (MissionEngine.Instance.CurrentMisstion.ItemsToCollect.Exists(m=>m.Items== enumMisstionTask.UseVanishGun))
            {
                clsItemsToCollect itm = MyCharacterController2.Instacne.collectedItems.Find(m => m.Items == enumMisstionTask.UseVanishGun);

                if (itm == null)
                {
                    itm = new clsItemsToCollect();
                    itm.Items = enumMisstionTask.UseVanishGun;

                    MyCharacterController2.Instacne.collectedItems.Add(itm);
                }
                itm.numberOfItemsToCollect++;
                MyCharacterController2.Instacne.UpdateCollectedItemsProgress(enumMisstionTask.UseVanishGun);
            }


            // Such objects absorb the bullet and survive the hit.
            if (cl.GetComponent<DontDestroyeByBullet>())
            {
                Destroy(gameObject);
                return;
            }

          
            Transform PArenteGameObject;
            NestedParent NP = cl.GetComponent<NestedParent>();
            // With a NestedParent, the whole object it names is removed, and that object's parent
            // becomes the gift's parent.
            if (NP)
            {
                PArenteGameObject = NP.Parent.transform.parent;
                Destroy(NP.Parent);
            }
            else
            {
                PArenteGameObject = cl.transform.parent;
                Destroy(cl.gameObject);
            }


            if (effect)
            {
                Instantiate(effect, pos, Quaternion.identity);
                AudioManager.PlaySoundFx(ObjectVanishSound);
            }

            // Gifts are capped by NumberOfGiftCanBeSpawn. The bullet is used up either way.
            if (MyCharacterController2.Instacne.NumberOfGiftCanBeSpawn > NumberOfGiftSpawned)
            {
                NumberOfGiftSpawned++;

                // Gifts are sorted by ascending SpawnPercentage and rolled in turn. A roll under a
                // gift's percentage spawns that gift; otherwise the percentage is taken off the
                // range and the next roll uses what is left. With gifts at 10 and 30, a roll of 25
                // misses the first gift, the range drops to 90, and a new roll of 20 in 0..89
                // spawns the second. One hit can spawn more than one gift.
                int percentage = Random.Range(0, 100);

                List<clsSmashAndBulletGifts> gifts = MyCharacterController2.Instacne.BulletAndSmashHitGifts.OrderBy(m => m.SpawnPercentage).OfType<clsSmashAndBulletGifts>().ToList();

                int id = 100;
                foreach (clsSmashAndBulletGifts gf in gifts)
                {

                    if (percentage < gf.SpawnPercentage)
                    {
                        GameObject GF = (GameObject)Instantiate(gf.Gift);
                        GF.transform.position = ColliderPostion;
                        GF.transform.rotation = ColliderRotation;
                        GF.transform.parent = PArenteGameObject;
                    }
                    else
                    {
                        id -= gf.SpawnPercentage;
                    }
                    percentage = Random.Range(0, id);
                }
            }

            Destroy(transform.gameObject);
        }
    }

    /// <summary>
    /// Removes the bullet after DestroyeAfter seconds, 10 by default.
    /// </summary>
    IEnumerator DestroyeME()
    {
        yield return new WaitForSeconds(DestroyeAfter);

        if (transform.gameObject)
            Destroy(transform.gameObject);

    }


}
