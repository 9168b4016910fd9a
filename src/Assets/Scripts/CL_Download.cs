/*
 * A script holding only a shared static flag, iAmActive, initially false.
 */
using UnityEngine;
using System.Collections;

public class CL_Download : MonoBehaviour
{
	static public bool iAmActive = false;
}
