using UnityEngine;

public class LV0_RQChanger : MonoBehaviour
{ 
    public Material _mat;
    public int _renderQueue;
    public MeshRenderer _meshRender;
    void Start() 

    {
        if (_meshRender != null)
        {
            // materials makes a copy of the material for each renderer, so changing the queue does
            // not touch the shared material.
            _mat = _meshRender.materials[0];
        }

        if (_mat != null)
        {
            // The queue is applied whenever this starts; if it starts after the scene loads,
            // the component then removes itself.
            _mat.renderQueue = _renderQueue;
            if (Time.timeSinceLevelLoad > 0f)
            {
                Destroy(this);
            }
        }
    }
}
