/*
 * Renders sourceCamera's view into the assigned cubemap when setCubemap runs.
 */
using UnityEngine;

public class Cubemapper : MonoBehaviour {

    public Camera sourceCamera;
    public Cubemap cubemap;

	void setCubemap()
    {
        sourceCamera.RenderToCubemap(cubemap);
    }
}
