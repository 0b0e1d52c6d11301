/*
 * Singleton for greying UI. SetGray and SetUnGray swap an Image's material between a gray material
 * loaded from Resources and the default. GrayTheScreen adds or removes a Standard Assets Grayscale
 * image effect on the game camera and shows or closes CDeadEffect with it. The material and shader
 * are looked up once, in the private constructor, on the first Inst call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class CUiShader {
    private Shader m_grayShader;
    public Material GrayMaterial;
    static CUiShader self = null;
    public static CUiShader Inst()
    {
        if (self == null)
        {
            self = new CUiShader();
        }
        return self;
    }

    CUiShader()
    {
        GrayMaterial = Resources.Load<Material>("Ui/Material/UiImageGray");
        m_grayShader = Shader.Find("Hidden/Grayscale Effect");
        if (m_grayShader == null)
        {
            Debug.Log("没有找到屏幕灰化SHADER!需要导入标准资源包。");
        }
    }

    public void SetGray(Image image)
    {
        if (image == null)
        {
            return;
        }
        image.material = GrayMaterial;
    }

    public void SetUnGray(Image image)
    {
        if (image == null)
        {
            return;
        }
        // A null material makes the Image fall back to its default material.
        image.material = null;
    }

    //全屏灰色
    Grayscale script;
    public void GrayTheScreen(bool isOn)
    {
        if (isOn)
        {
            // No full-screen gray is applied while GameMap.IsInMap_activities, IsInMap_BJC or
            // IsInMap_pvp is true.
            if (GameMap.IsInMap_activities() ||
            GameMap.IsInMap_BJC() ||
            GameMap.IsInMap_pvp())
            {
                return;
            }
            if (script == null)
            {
                script = GameGlobal.g_main.GetCamera().gameObject.AddComponent<Grayscale>();
            }
            if (script == null)
            {
                Debug.Log("UnityStandardAssets.ImageEffects.Grayscale脚本没找到！！！");
                return;
            }
            script.shader = m_grayShader;
            script.enabled = true;
            CDeadEffect.Inst().Show();

        }
        else
        {
            if (script == null)
            {
                return;
            }
            script.enabled = false;
            // The component is destroyed rather than kept, so the next call to turn the effect on
            // adds a fresh one.
            MonoBehaviour.Destroy(script);
            CDeadEffect.Inst().Close();
        }
    }
}
