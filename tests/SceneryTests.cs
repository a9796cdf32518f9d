/*
 * Runs several scenery scripts together for 10 s and checks their settled results: the scroll
 * events, the sorting layer, applied colours, random animation flags and a guide that flies toward
 * its target. It then checks that the AudioSource and texture extension coroutines fade over time
 * and call their completion callbacks once each.
 */
using UnityEngine;
using Xunit;

/// <summary>Scenery; the audio and texture helpers.</summary>
public class SceneryTests : EngineReset
{
	[Fact]
	public void SceneryScrollsColoursSortsAnimatesAndGuides()
	{
		BacgroundScroller scroller = null;
		Brinovia_Anim_Timer timer = null;
		Transform guide = null;
		Engine.Build(() => {
			scroller = new GameObject("Sky", typeof(BacgroundScroller)).GetComponent<BacgroundScroller>();
			scroller.m_topLayerScrollSpeed = new Vector4(1, 0, 0, 0);
			scroller.m_bottomLayerScrollSpeed = new Vector4(2, 0, 0, 0);
			new GameObject("Vine", typeof(SpriteRenderer), typeof(PolygonRenderOrder)).GetComponent<PolygonRenderOrder>().sortingLayer = 4;
			StartupColorChanger changer = new GameObject("Colours", typeof(StartupColorChanger)).GetComponent<StartupColorChanger>();
			changer.m_sprites = new[] { new GameObject("Sprite", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>() };
			changer.m_meshes = new[] { new GameObject("Mesh", typeof(MeshRenderer)).GetComponent<MeshRenderer>() };
			changer.m_lights = new[] { new GameObject("Sun", typeof(Light)).GetComponent<Light>() };
			changer.m_spriteColor = Color.red;
			changer.m_lightColor = Color.blue;
			timer = new GameObject("Brinovia", typeof(Animator), typeof(Brinovia_Anim_Timer)).GetComponent<Brinovia_Anim_Timer>();
			timer.variationSpeed = 0.5f;
			GameObject flyer = new GameObject("GuideParent");
			guide = Scenes.Child("Guide", flyer.transform, typeof(GuideAI)).transform;
			guide.GetComponent<GuideAI>().target = new GameObject("Target").transform;
			guide.GetComponent<GuideAI>().target.position = new Vector3(10, 0);
			guide.GetComponent<GuideAI>().speed = 0.1f;
		});
		// A fixed seed makes the random animation timings repeat between runs.
		Random.InitState(3);
		Run(10f);

		Assert.Equal(2, scroller.m_events.Count);
		Assert.Equal(1f, scroller.m_events[0].speed.x);
		Assert.False(scroller.m_events[0].usesMainTexST);
		// The top layer gives an event with speed x 1 that does not use the main texture ST, and
		// the bottom layer gives one that does.
		Assert.True(scroller.m_events[1].usesMainTexST);
		Assert.Equal("character", GameObject.Find("Vine").GetComponent<Renderer>().sortingLayerName);
		// A sortingLayer of 4 puts the vine on the character layer with order 4.
		Assert.Equal(4, GameObject.Find("Vine").GetComponent<Renderer>().sortingOrder);
		Assert.Equal(Color.red, GameObject.Find("Sprite").GetComponent<SpriteRenderer>().color);
		Assert.Equal(Color.red, GameObject.Find("Mesh").GetComponent<Renderer>().material.color);
		Assert.Equal(Color.blue, GameObject.Find("Sun").GetComponent<Light>().color);
		Animator animator = timer.GetComponent<Animator>();
		// Over 10 s with variationSpeed 0.5, both variation flags get set.
		Assert.True(animator.GetBool("VariationOne"));
		Assert.True(animator.GetBool("VariationTwo"));
		Assert.True(guide.parent.position.x > 9f);
		// The guide's parent has flown past x 9 toward the target at x 10, while the guide stays 2
		// to 4 units up in local space.
		Assert.InRange(guide.localPosition.y, 2f, 4f);
	}

	[Fact]
	public void AudioAndTextureHelpersFadeAndCompleteOverTime()
	{
		// Tags is used only as a coroutine host.
		MonoBehaviour host = new GameObject("Host", typeof(AudioSource), typeof(Tags)).GetComponent<Tags>();
		AudioSource source = host.GetComponent<AudioSource>();
		AudioClip clip = AudioClip.Create("Song", 44100 * 10, 1, 44100, false);
		int done = 0;

		source.volume = 0.8f;
		source.playClip(clip);
		host.StartCoroutine(source.fadeOut(2f, () => done++));
		Run(1f);
		Assert.Equal(0.4f, source.volume, 1);
		Run(1.1f);
		Assert.False(source.isPlaying);
		// A 2 s fade from 0.8 is near 0.4 at 1 s and has stopped the source by 2.1 s, with one
		// callback.
		Assert.Equal(1, done);

		host.StartCoroutine(source.fadeIn(clip, 1f, 0.6f, () => done++));
		Run(0.5f);
		Assert.InRange(source.volume, 0.25f, 0.4f);
		Run(0.6f);
		Assert.True(source.volume >= 0.6f);
		Assert.True(source.isPlaying);
		// Fading in to 0.6 over 1 s is between 0.25 and 0.4 at 0.5 s and at least 0.6 by 1.1 s.
		Assert.Equal(2, done);

		host.StartCoroutine(source.playClipAndOnComplete(AudioClip.Create("Beep", 22050, 1, 44100, false), () => done++));
		Run(0.4f);
		Assert.Equal(2, done);
		Run(0.2f);
		// The 22050-sample clip at 44100 Hz lasts 0.5 s, so its callback is not run at 0.4 s but
		// has run by 0.6 s.
		Assert.Equal(3, done);
		// Remapping 5 from 0–10 onto 0–100 gives 50.
		Assert.Equal(50f, 5f.Remap(0f, 10f, 0f, 100f));

		GUITexture overlay = host.gameObject.AddComponent<GUITexture>();
		Material material = new Material();
		host.StartCoroutine(overlay.FadeGUITexture(0f, 1f, 0.5f, 1f, () => done++));
		host.StartCoroutine(material.FadeMaterialAlpha(1f, 0f, 0f, 1f, () => done++));
		Run(0.4f);
		Assert.Equal(1f, overlay.color.a, 3);
		Run(0.5f);
		// The overlay holds alpha 1 through 0.4 s and is midway by 0.9 s with green at 0.5, while
		// the material's alpha is near 0.1.
		Assert.InRange(overlay.color.a, 0.3f, 0.6f);
		Assert.Equal(0.5f, overlay.color.g, 3);
		Assert.InRange(material.color.a, 0.05f, 0.2f);
		Run(0.7f);
		// Both fades have finished and called back by 1.6 s.
		Assert.Equal(5, done);
	}
}
