/*
 * Checks the effect components. Each test adds one component to a fresh object, advances time with
 * MonoBehaviour.Frame and reads back transform, renderer or material state. Several tests also
 * check that disabling or destroying the object restores what the component changed. Where a
 * component's fields must be in place before it first runs, the object is kept inactive until they
 * are set.
 */
using System;
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest
{
    /// <summary>
    /// Compares to three decimal places, which absorbs float error from rotation and scaling.
    /// </summary>
    static void AssertNear(float expected, float actual) => Assert.Equal(expected, actual, 3);

    /// <summary>
    /// The material is named Mat so that the per-renderer copy can be told apart by its name, Mat
    /// (Instance).
    /// </summary>
    static Renderer Rendered(string name, Texture texture = null)
    {
        var renderer = new GameObject(name).AddComponent<Renderer>();
        renderer.sharedMaterial = new Material { name = "Mat", mainTexture = texture };
        return renderer;
    }

    [Fact]
    public void DelayShowsTheChildrenOnceItsTimeHasPassedAndRestartsOnReenable()
    {
        var go = new GameObject("delay");
        var child = new GameObject("child");
        child.transform.SetParent(go.transform);
        go.AddComponent<EffectDelay>().delayTime = 1;
        // The child is hidden as soon as the component is added.
        Assert.False(child.activeSelf);
        MonoBehaviour.Frame(0.6f);
        Assert.False(child.activeSelf);
        // 0.6 s is short of the 1 s delay; the second frame brings the total to 1.2 s and shows
        // the child.
        MonoBehaviour.Frame(0.6f);
        Assert.True(child.activeSelf);

        go.SetActive(false);
        go.SetActive(true);
        // Re-enabling hides the child again and restarts the count, so 1.1 s is needed once more.
        Assert.False(child.activeSelf);
        MonoBehaviour.Frame(1.1f);
        Assert.True(child.activeSelf);

        var now = new GameObject("now");
        child.transform.SetParent(now.transform);
        now.AddComponent<EffectDelay>();
        // With the default delay, the child is visible after a single short frame.
        MonoBehaviour.Frame(0.01f);
        Assert.True(child.activeSelf);
    }

    [Fact]
    public void LifeDeactivatesTheObjectAndCountsAnewWhenEnabled()
    {
        var life = new GameObject("life").AddComponent<EffectLife>();
        life.life = 1;
        MonoBehaviour.Frame(0.6f);
        MonoBehaviour.Frame(0.6f);
        // After 1.2 s of a 1 s life the object is deactivated. Reactivating restarts the count, so
        // 0.6 s later it is still active.
        Assert.False(life.gameObject.activeSelf);
        life.gameObject.SetActive(true);
        MonoBehaviour.Frame(0.6f);
        Assert.True(life.gameObject.activeSelf);
    }

    [Fact]
    public void MoveTranslatesInItsOwnOrWorldSpace()
    {
        var move = new GameObject("move").AddComponent<EffectMove>();
        move.transform.localRotation = Quaternion.Euler(0, 90, 0);
        move.translationValue = new Vector3(0, 0, 2);
        // 0.5 s at (0, 0, 2) per second moves 1 unit along local z, which the 90° turn about y
        // maps to parent x.
        MonoBehaviour.Frame(0.5f);
        AssertNear(1, move.transform.localPosition.x);
        AssertNear(0, move.transform.localPosition.z);

        // In world space the same step goes along z instead, while x keeps its 1.
        move.worldSpace = true;
        MonoBehaviour.Frame(0.5f);
        AssertNear(1, move.transform.localPosition.z);
    }

    [Fact]
    public void RotationTurnsByItsValueASecond()
    {
        var rotation = new GameObject("rotation").AddComponent<EffectRotation>();
        // With default settings the test expects a quarter turn about y in 0.25 s, taking forward
        // from z to x.
        MonoBehaviour.Frame(0.25f);
        Vector3 forward = rotation.transform.localRotation * new Vector3(0, 0, 1);
        AssertNear(1, forward.x);
        AssertNear(0, forward.z);
    }

    [Fact]
    public void MoveScaleGrowsWithinItsBoundsScalesParticlesAndTrailsAndResetsOnDisable()
    {
        var go = new GameObject("scale");
        var particles = new GameObject("particles").AddComponent<ParticleSystem>();
        var trail = new GameObject("trail").AddComponent<TrailRenderer>();
        particles.transform.SetParent(go.transform);
        trail.transform.SetParent(go.transform);
        // Added while inactive, so scaleSpeed and baseFactor are set before the component first
        // enables.
        go.SetActive(false);
        var scale = go.AddComponent<EffectMoveScale>();
        scale.scaleSpeed = 1;
        scale.baseFactor = 2;
        go.SetActive(true);
        MonoBehaviour.Frame(0.25f);
        // Children follow the root: the particle transform scales and the trail width matches, 2.5
        // after 0.25 s.
        AssertNear(2.5f, go.transform.localScale.x);
        AssertNear(2.5f, particles.transform.localScale.x);
        AssertNear(2.5f, trail.startWidth);
        MonoBehaviour.Frame(5);
        // Five more seconds only reach 4, the upper bound.
        AssertNear(4, go.transform.localScale.x);

        go.SetActive(false);
        // Disabling puts the root, the particles and the trail back to 1.
        AssertNear(1, go.transform.localScale.x);
        AssertNear(1, particles.transform.localScale.x);
        AssertNear(1, trail.endWidth);
    }

    [Fact]
    public void TextureSheetStepsThroughItsFramesOnItsOwnMaterial()
    {
        Renderer renderer = Rendered("sheet");
        renderer.gameObject.SetActive(false);
        var sheet = renderer.gameObject.AddComponent<EffectTS>();
        sheet.uvAnimationTileX = sheet.uvAnimationTileY = 2;
        sheet.to = 4;
        sheet._PlayMode = EffectTS.PLAY_MODE.LOOP;
        Material shared = renderer.sharedMaterial;
        renderer.gameObject.SetActive(true);
        MonoBehaviour.Frame(0.5f);
        // Reading renderer.material makes a per-renderer instance, so the sheet animates that copy
        // and the shared material's offset stays at zero.
        Assert.Equal("Mat (Instance)", renderer.material.name);
        // A 2×2 sheet makes each tile 0.5 × 0.5. Offsets go (0.5, 0.5) at 0.5 s, then (0.5, 0) at
        // 1 s, then back to (0, 0.5) at 1.4 s in loop mode.
        Assert.Equal(new Vector2(0.5f, 0.5f), renderer.material.mainTextureScale);
        Assert.Equal(new Vector2(0.5f, 0.5f), renderer.material.mainTextureOffset);
        MonoBehaviour.Frame(0.5f);
        Assert.Equal(new Vector2(0.5f, 0), renderer.material.mainTextureOffset);
        MonoBehaviour.Frame(0.4f);
        Assert.Equal(new Vector2(0, 0.5f), renderer.material.mainTextureOffset);
        Assert.Equal(Vector2.zero, shared.mainTextureOffset);

        renderer = Rendered("fixed");
        renderer.gameObject.SetActive(false);
        sheet = renderer.gameObject.AddComponent<EffectTS>();
        // A fixed sheet shows one tile chosen by from and row and does not step.
        sheet.isFixed = true;
        sheet.from = 2;
        sheet.row = 1;
        renderer.gameObject.SetActive(true);
        MonoBehaviour.Frame(0.5f);
        Assert.Equal(new Vector2(0.25f, 0.5f), renderer.material.mainTextureOffset);

        renderer = Rendered("once");
        sheet = renderer.gameObject.AddComponent<EffectTS>();
        sheet.uvAnimationTileX = sheet.uvAnimationTileY = 2;
        sheet.to = 4;
        // Without LOOP, 1.4 s ends on (0.5, 0), the offset loop mode showed at 1 s, instead of
        // wrapping.
        MonoBehaviour.Frame(0.7f);
        MonoBehaviour.Frame(0.7f);
        Assert.Equal(new Vector2(0.5f, 0), renderer.material.mainTextureOffset);
    }

    [Fact]
    public void UVScrollsWrapsPastTenAndPutsTheStartBackOnDisable()
    {
        Renderer renderer = Rendered("uv", new Texture());
        var uv = renderer.gameObject.AddComponent<EffectUV>();
        uv.scrollSpeedX = 4;
        uv.scrollStartY = uv.scrollSpeedY = -1;
        // 3 s at 4 units per second is 12 on x, which wraps past ten to 2. Y is expected at −3.
        MonoBehaviour.Frame(3);
        Assert.Equal(new Vector2(2, -3), renderer.sharedMaterial.mainTextureOffset);
        renderer.gameObject.SetActive(false);
        // Disabling puts the offset back to the start values, (0, −1).
        Assert.Equal(new Vector2(0, -1), renderer.sharedMaterial.mainTextureOffset);

        // A renderer whose material has no texture makes the component disable itself.
        Assert.False(Rendered("blank").gameObject.AddComponent<EffectUV>().enabled);
    }

    [Fact]
    public void WrapModeIsSetOnStartAndPutBackOnDestroy()
    {
        var texture = new Texture { wrapMode = TextureWrapMode.Clamp };
        Renderer renderer = Rendered("wrap", texture);
        renderer.gameObject.AddComponent<EffectWrapMode>();
        MonoBehaviour.Frame(0.02f);
        // The wrap mode is switched to Repeat after the first frame and restored to Clamp when the
        // object is destroyed.
        Assert.Equal(TextureWrapMode.Repeat, texture.wrapMode);
        UnityEngine.Object.Destroy(renderer.gameObject);
        Assert.Equal(TextureWrapMode.Clamp, texture.wrapMode);
    }

    [Fact]
    public void RenderQueueAndLightmapAreSetOnTheirRenderers()
    {
        Renderer renderer = Rendered("queue");
        renderer.gameObject.AddComponent<EffectRenderQueueCtrl>().RenderQueueLayer = 3100;
        MonoBehaviour.Frame(0.02f);
        // The queue value lands on the shared material after one frame.
        Assert.Equal(3100, renderer.sharedMaterial.renderQueue);

        var go = new GameObject("lightmap");
        go.SetActive(false);
        var info = go.AddComponent<LightmapInfo>();
        info.lightmapRenderer = renderer;
        info.lightmapIndex = 2;
        info.lightmapScaleOffset = new Vector4(1, 1, 0.5f, 0);
        // LightmapInfo is added while inactive, and activating it applies index and scale-offset
        // with no frame needed.
        go.SetActive(true);
        Assert.Equal(2, renderer.lightmapIndex);
        Assert.Equal(new Vector4(1, 1, 0.5f, 0), renderer.lightmapScaleOffset);
    }

    [Fact]
    public void CurvesAndMaterialsAreFoundByName()
    {
        var curves = new GameObject("curves").AddComponent<EffectCurve>();
        // Before any list is set, a lookup gives null rather than throwing.
        Assert.Null(curves.GetCurve("fade"));
        var fade = new AnimationCurve();
        curves.list = new[] { new EffectCurve.Curve { curveName = "fade", curve = fade } };
        Assert.Same(fade, curves.GetCurve("fade"));
        Assert.Null(curves.GetCurve("grow"));

        var info = new GameObject("materials").AddComponent<EVOMaterialsInfo>();
        info.materials = new[] { null, new Material { name = "Rock" } };
        // HasMaterial skips the null entry and matches Rock (Instance) to Rock, while Sand has no
        // match.
        Assert.True(info.HasMaterial(new Material { name = "Rock (Instance)" }));
        Assert.False(info.HasMaterial(new Material { name = "Sand" }));
    }
}
