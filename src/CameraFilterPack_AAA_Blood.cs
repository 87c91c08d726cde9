/*
 * Runs each rendered camera frame through a blood-overlay shader. Each frame it passes the shader
 * an elapsed-time counter, a reflection strength, four damage weights and an overlay texture.
 * Start loads the texture and looks up the shader by name. The material is created on first use in
 * OnRenderImage and destroyed in OnDisable, so it is built again when the component is next
 * enabled.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Camera Filter Pack/AAA/Blood")]
public class CameraFilterPack_AAA_Blood : MonoBehaviour
{
    public Shader SCShader;
    /// <summary>
    /// Advanced by frame time and reset to zero once it passes 100, so the shader always receives a
    /// value between 0 and a little over 100.
    /// </summary>
    private float TimeX = 1.0f;
    [Range(0f, 128f)]
	public float Broken_Big = 1f;
    [Range(0f, 128f)]
    public float Broken_Small = 0f;
    [Range(0f, 128f)]
    public float Broken_Medium = 0f;
    [Range(0f, 128f)]
    public float Broken_High = 0f;
    [Range(0.0f, 0.004f)]
	public float LightReflect=0.002f;
    private Material SCMaterial;
    Texture2D Texture2;

    #region Properties


    Material material
    {
        get
        {
            // HideAndDontSave keeps the material out of the scene and out of saved assets, so
            // nothing else frees it and OnDisable has to destroy it.
            if (SCMaterial == null)
            {
                SCMaterial = new Material(SCShader);
                SCMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return SCMaterial;
        }
    }
    #endregion
    // Use this for initialization
    void Start()
    {
        Texture2 = Resources.Load("CameraFilterPack_AAA_Blood1") as Texture2D;
        // Replaces any shader assigned in the Inspector with the one found by name.
        SCShader = Shader.Find("CameraFilterPack/AAA_Blood");
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }
    }
   
    void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        // When the shader lookup fails, the else branch copies the frame unchanged, so the camera
        // still shows an image.
        if (SCShader != null)
        {
            TimeX+=Time.deltaTime;
            // For example, a value of 100.02 becomes 0 on this frame and starts counting up again.
            if (TimeX>100)  TimeX=0;
            material.SetFloat("_TimeX", TimeX);
			material.SetFloat("_Value",LightReflect);

            material.SetFloat("_Value2",Broken_Small);
            material.SetFloat("_Value3",Broken_Medium);
            material.SetFloat("_Value4",Broken_High);
            material.SetFloat("_Value5",Broken_Big);
            material.SetTexture("_MainTex2", Texture2);
			
            Graphics.Blit(sourceTexture, destTexture, material);
        }
        else
        {
            Graphics.Blit(sourceTexture, destTexture);
        }

    }
    // Update is called once per frame
    void Update()
    {

     
    }
    void OnDisable()
    {
        if (SCMaterial)
        {
            DestroyImmediate(SCMaterial);
        }

    }


}
