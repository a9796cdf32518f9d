/*
 * At Start, tints every listed sprite and mesh material with m_spriteColor and every listed light
 * with m_lightColor.
 */
using UnityEngine;

public class StartupColorChanger : MonoBehaviour 
{
	

	public SpriteRenderer[]m_sprites;
	
	public MeshRenderer[] m_meshes;
	public Light[] m_lights;
	
	public Color m_spriteColor = Color.white;
	public Color m_lightColor = Color.white;
	
	void Start () 
	{
		foreach(SpriteRenderer sRenderer in m_sprites)
		{
			sRenderer.color = m_spriteColor;
		}
		foreach(MeshRenderer meshRenderer in m_meshes)
		{
			// Renderer.material gives this renderer its own material instance, so other objects
			// that share the material keep their color.
			meshRenderer.material.color = m_spriteColor;
		}
		
		foreach(Light sceneLight in m_lights)
		{
			sceneLight.color = m_lightColor;
		}
		
	}
}
