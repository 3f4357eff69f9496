/*
 * Watches the forks' collisions to report pallet pickup, damage and stops. When a pallet's
 * collider touches, it becomes the tracked pallet, OnPalletIn fires and its ground or furniture
 * events are routed here. A later hit raises OnDamagedLoad, and a no-hit raises OnStopMovement. A
 * non-pallet object tagged furniture, ground, box or can raises OnDamagedLoad if its parent
 * carries a MultiTag. It is also recorded, so leaving it raises OnStopMovement with a zero normal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;
using VehicleDynamics;
using Zenject;

public class ForkPalletController : MonoBehaviour
{
    [Inject]
    private IVehicleService vehicleService;
    
    /// <summary>
    /// Non-pallet objects recorded by CheckMultiTagGO; an object entered twice is listed twice, and
    /// each exit removes one entry.
    /// </summary>
    List<GameObject> colliderList = new List<GameObject>();

    /// <summary>
    /// The last pallet that touched the forks; its ground and furniture events are routed to the
    /// handlers below.
    /// </summary>
    PalletController currentPalletController;

    public event Action <GameObject> OnPalletIn;
    public event Action OnPalletOut;
    public event Action<GameObject, Vector3> OnStopMovement;

    public event Action OnDamagedLoad;
    
    private void OnCollisionExit(Collision collision)
    {

        // Exit searches the parent chain of the hit object, while entry looks only on the
        // contacting collider.
        PalletController palletController = collision.gameObject.GetComponentInParent<PalletController>();

        if (palletController != null)
        {
            OnPalletOut?.Invoke();

            // Only the no-hit handler is dropped here; the hit handler stays until it fires or the
            // pallet enters again.
            if (palletController == currentPalletController)
            {
                currentPalletController.OnPalletNoHitOnGroundOrFurniture -= HandleOnPalletNoHitOnGroundOrFurniture;
            }
        }
        else if (colliderList.Contains(collision.gameObject))
        {
            OnStopMovement?.Invoke(collision.gameObject, Vector3.zero);
            colliderList.Remove(collision.gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        
        Debug.Log($"Colision {collision.gameObject.name}");
        Vector3 collisionNormal = Vector3.zero;

        // Only a pallet replaces the tracked one, so touching something else keeps it tracked.
        PalletController palletController = collision.collider.GetComponent<PalletController>();

        if (palletController != null)
        {
            currentPalletController = palletController;
            OnPalletIn?.Invoke(currentPalletController.gameObject);
            // A pallet entered again is unsubscribed first, so each handler runs once per event.
            currentPalletController.OnPalletHitOnGroundOrFurniture -= HandleOnPalletHitOnGroundOrFurniture;
            currentPalletController.OnPalletNoHitOnGroundOrFurniture -= HandleOnPalletNoHitOnGroundOrFurniture;
            currentPalletController.OnPalletHitOnGroundOrFurniture += HandleOnPalletHitOnGroundOrFurniture;
            currentPalletController.OnPalletNoHitOnGroundOrFurniture += HandleOnPalletNoHitOnGroundOrFurniture;
        }
        else if (CheckMultiTagGO(collision, ref collisionNormal))
        {
            OnDamagedLoad?.Invoke();
        }
    }

    private void HandleOnPalletNoHitOnGroundOrFurniture(Collision collision)
    {
        OnStopMovement?.Invoke(collision.gameObject, Vector3.zero);
    }

    private void HandleOnPalletHitOnGroundOrFurniture(Collision collision)
    {
        // Unsubscribing after the first hit makes damage report once per pallet entry; the next
        // entry subscribes again.
        if (ObjectUtil.IsNotNull(currentPalletController) && currentPalletController.OnPalletHitOnGroundOrFurniture != null)
        {
            currentPalletController.OnPalletHitOnGroundOrFurniture -= HandleOnPalletHitOnGroundOrFurniture;
        }

        OnDamagedLoad?.Invoke();
    }

    /// <summary>
    /// Waits two physics steps, then reports with the first contact's normal, so the collision
    /// needs at least one contact.
    /// </summary>
    private IEnumerator DelayedStopMovement(Collision collision)
    {
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        OnStopMovement?.Invoke(collision.gameObject, collision.contacts[0].normal);
    }

    private bool CheckMultiTagGO(Collision collision, ref Vector3 collisionNormal)
    {
        bool hasCorrectTag = false;
        bool parentIsMultiTag = false;

        MultiTag multiTag = collision.gameObject.GetComponent<MultiTag>();
        Transform parent = collision.transform.parent;

        if(multiTag == null && parent != null)
        {
            multiTag = parent.GetComponent<MultiTag>();
        }
        if(parent != null && parent.GetComponent<MultiTag>() != null)
        {
            parentIsMultiTag = true;
        }

        if (multiTag != null)
        {
            if (MultiTagUtils.HasTag(multiTag.gameObject, Tags.Furniture) || MultiTagUtils.HasTag(multiTag.gameObject, Tags.Ground) || MultiTagUtils.HasTag(multiTag.gameObject, Tags.Box) || MultiTagUtils.HasTag(multiTag.gameObject, Tags.Can))
            {
                // The body runs at most once: the increment sets hasCorrectTag, which ends the
                // loop. Only the first contact's normal is kept, and zero contacts give false.
                for (int i = 0; i < collision.contacts.Length && !hasCorrectTag; hasCorrectTag = true, i++)
                {
                    ContactPoint con = collision.contacts[i];
                    collisionNormal = con.normal.normalized;

                    // Recorded even when the result is false because the parent lacks a MultiTag,
                    // so its exit still raises OnStopMovement.
                    colliderList.Add(collision.gameObject);
                }
            }
        }

        // Damage needs a matching tag, found on the object or its parent, and a MultiTag on the
        // parent itself.
        return hasCorrectTag && parentIsMultiTag;
    }
}
