/*
 * Defines an empty component that adds no fields or behaviour to its GameObject.
 */
using UnityEngine;

public class controls : MonoBehaviour {

}
