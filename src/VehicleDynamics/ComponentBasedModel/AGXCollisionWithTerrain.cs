/*
 * Tracks which objects touch the terrain. An enter appends the other object and sets inContact,
 * and an exit removes the first matching entry and recomputes inContact from the count. ListHasTag
 * checks the tag of each object still listed, so duplicate enters need as many exits.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VehicleDynamics.ComponentBasedModel
{
    /// <summary>
    /// Sits on the terrain and keeps the objects touching it.
    /// </summary>
    public class AGXCollisionWithTerrain : MonoBehaviour
    {
        public bool inContact;
        private readonly List<GameObject> touching = new List<GameObject>();

        private void OnCollisionEnter(Collision collision)
        {
            touching.Add(collision.gameObject);
            inContact = true;
        }

        private void OnCollisionExit(Collision collision)
        {
            touching.Remove(collision.gameObject);
            inContact = touching.Count > 0;
        }

        public bool ListHasTag(string tag) => touching.Exists(other => other.tag == tag);
    }
}
