/*
 * On start, moves colliderHit to one randomly chosen pointHit position.
 */
using UnityEngine;

public class HitSpecial : MonoBehaviour
{
    [SerializeField]
    private GameObject colliderHit;
    [SerializeField]
    private Transform[] pointHit;

    void Start()
    {
        int random = Random.Range(0, pointHit.Length);
        colliderHit.transform.position = pointHit[random].position;
    }

}
