/*
 * Grows the object's uniform scale from minScale toward maxScale at scaleSpeed per second, each
 * multiplied by baseFactor. Child particle systems in Local scaling mode and child trail widths
 * are kept in step by applying only the ratio from the previous scale, so preScale must always
 * hold the last applied scale. Disabling returns the scale to 1 through the same ratio.
 */
using UnityEngine;

public class EffectMoveScale : EffectTool {

    public float minScale = 1.0f;
    public float maxScale = 2.0f;
    public float scaleSpeed = 0.1f;
    public float baseFactor = 1.0f;

    protected float currentScale = 0.0f;
    protected float tick = 0.0f;

    protected TrailRenderer[] trails = null;
    protected ParticleSystem[] particles = null;

    protected float preScale = 0.0f;

    public override void Awake()
    {
        base.Awake();

        trails = this.GetComponentsInChildren<TrailRenderer>();
        particles = this.GetComponentsInChildren<ParticleSystem>();

        // Scale 1 is taken as the starting scale, since the first UpdateScale divides by it.
        preScale = 1.0f;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        trails = null;
        particles = null;
    }

    public override void OnEnable()
    {
        tick = 0.0f;
        // preScale is left alone here, so the first Update scales the children by the ratio of the
        // new scale to the last one applied.
        currentScale = minScale * baseFactor;
    }

    public override void OnDisable()
    {
        // Going back to 1 divides the children by the last scale; a last scale of 1.6 gives a
        // factor of 0.625.
        UpdateScale(1f);
    }

    // Update is called once per frame
    void Update () 
    {
        currentScale += Time.deltaTime * scaleSpeed * baseFactor;
        // With min 1, max 2, speed 0.1 and baseFactor 1, the scale reaches 2 after about ten
        // seconds and then stays clamped there.
        currentScale = Mathf.Clamp(currentScale, minScale * baseFactor, maxScale * baseFactor);
        UpdateScale(currentScale);
	}

    protected void UpdateScale(float sc)
    {
        // Child scales and trail widths build up these ratios: going from 1.5 to 1.6 multiplies
        // them by about 1.067, keeping them in proportion to the root.
        float scaleFactor = sc / preScale;
        trans.localScale = new Vector3(sc, sc, sc);
        ScaleParticleSystem(scaleFactor);
        ScaleTrailRenderers(scaleFactor);
        preScale = sc;
    }

    protected void ScaleParticleSystem(float scaleFactor)
    {
        if (particles != null)
        {
            int len = particles.Length;
            ParticleSystem.MainModule main;
            ParticleSystem particle;
            for (int i = 0; i < len; ++i)
            {
                particle = particles[i];
                main = particle.main;
                // Systems in any other scaling mode are left unchanged.
                if(main.scalingMode == ParticleSystemScalingMode.Local)
                {
                    particle.transform.localScale *= scaleFactor;
                }
            }
        }
    }

    protected void ScaleTrailRenderers(float scaleFactor)
    {
        if (trails != null)
        {
            TrailRenderer trail;
            for (int i = 0; i < trails.Length; i++)
            {
                trail = trails[i];
                trail.startWidth *= scaleFactor;    //我们改变宽度而不是scale
                trail.endWidth *= scaleFactor;      //因为这样tr.textureScale不会被改变
            }
        }
    }
}
