using System;
using UnityEngine;
using UnityStandardAssets.Utility;

/// <summary>
/// Tells whoever carries the pallet when it hits ground or furniture and when it leaves them.
/// </summary>
public class PalletController : MonoBehaviour
{
    // Public delegate fields rather than events, so the forks can check them for subscribers.
    public Action<Collision> OnPalletHitOnGroundOrFurniture;
    public Action<Collision> OnPalletNoHitOnGroundOrFurniture;

    private void OnCollisionEnter(Collision collision)
    {
        if (IsGroundOrFurniture(collision.gameObject))
        {
            OnPalletHitOnGroundOrFurniture?.Invoke(collision);
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (IsGroundOrFurniture(collision.gameObject))
        {
            OnPalletNoHitOnGroundOrFurniture?.Invoke(collision);
        }
    }

    private static bool IsGroundOrFurniture(GameObject other) =>
        MultiTagUtils.HasTag(other, Tags.Ground) || MultiTagUtils.HasTag(other, Tags.Furniture);
}
