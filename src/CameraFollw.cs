/*
 * Declares a component with no fields or behavior of its own.
 */
using UnityEngine;
using DG.Tweening;

public class CameraFollw : MonoBehaviour
{
  

}
