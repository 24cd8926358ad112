/*
 * Behaviour with no fields or methods, so attaching it adds no logic.
 */
using UnityEngine;

public class CheckPointManager : MonoBehaviour
{

}
