/*
 * Declares an empty component, iconer, with no fields or behavior.
 */
using UnityEngine;

public class iconer : MonoBehaviour{}
