/*
 * Scrolls this object's texture by adding speed times the step time to a running offset on each
 * physics step.
 */
using UnityEngine;


public class AnimationBack : MonoBehaviour
{
    private Material material;
    private Vector2 movement;
    public Vector2 speed;
    private MeshRenderer  meshRenderer;
 
    
    void Start()
    {
        material = GetComponent<Renderer>().material;
    }

    
    void FixedUpdate()
    {
        movement += speed * Time.deltaTime;
        material.mainTextureOffset = movement;
    }
}
