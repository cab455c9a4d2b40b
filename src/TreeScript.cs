/*
 * Plays the tree's particle effect on a click released over its collider, while PRIDALIN.InputX is
 * enabled.
 */
using UnityEngine;

public class TreeScript : MonoBehaviour
{

    public ParticleSystem treeParticle;


    void OnMouseUpAsButton()
    {

        if (PRIDALIN.InputX.enabled)
        {
            treeParticle.Play();
        }
    }
}
