/*
 * Stretches the background to fill the canvas, scaling it once in Start against a 1920x1080
 * reference size.
 */
using UnityEngine;

public class SWCanvasSizeHandler : MonoBehaviour
{
    public RectTransform mainCanvasRect; 
    Vector2 CanvasHightWidth;
    public Vector2 DefaultsizeCanvas = new Vector2(1920, 1080);
    [SerializeField]
    private RectTransform bgObj;     
  
    void Start()
    {      
        SetAllObject();
    }
    
    void SetAllObject()
    {
        // Each axis is scaled on its own, so the aspect ratio is not kept. For example, a
        // 2400x1080 canvas gives scaleX 1.25 and scaleY 1.
        float scaleX = mainCanvasRect.rect.width / DefaultsizeCanvas.x;
        float scaleY = mainCanvasRect.rect.height / DefaultsizeCanvas.y;        
        bgObj.localScale = new Vector3(scaleX, scaleY, 1);     
    }
}
