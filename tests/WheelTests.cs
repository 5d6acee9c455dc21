/*
 * Tests of the Wheel scene: arrow keys drive the motion vectors material's _MotionAmount and the
 * wheel's spin, the material is remade per scene load, and MaterialFactory caches by shader name.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class WheelTests : Play
{
    static float MotionAmount() => Get<Renderer>("MotionVectors").material.GetFloat(Shader.PropertyToID("_MotionAmount"));

    [Fact]
    public void ArrowKeysSpinTheWheelAndSetItsClampedMotionAmount()
    {
        Run("scene Wheel", "key UpArrow 0.5", "wait 0.1");
        // Holding UpArrow for 0.5 s gives 20 × 0.5 / 100 = 0.1, and the wheel's x angular velocity
        // is −100 × 0.1 = −10.
        Assert.Equal(20f * 0.5f / 100f, MotionAmount(), 2);
        Assert.Equal(-100f * MotionAmount(), Get<Rigidbody>("Wheel").angularVelocity.x, 3);

        Run("key UpArrow 2");
        // Longer holds clamp at +0.25 and −0.25.
        Assert.Equal(0.25f, MotionAmount());
        Run("key DownArrow 6");
        Assert.Equal(-0.25f, MotionAmount());
    }

    [Fact]
    public void WheelMaterialIsMadeOnceAndAnewAfterDispose()
    {
        Run("scene Wheel");
        var material = Get<Renderer>("MotionVectors").material;
        Assert.Equal("PostFX - Motion Vectors", material.name);
        Assert.Equal(HideFlags.DontSave, material.hideFlags);

        Run("scene MainMenu", "wait 0.1");
        // Leaving the scene destroys the material, which then compares false.
        Assert.False(material);
        Run("scene Wheel");
        Assert.NotSame(material, Get<Renderer>("MotionVectors").material);
        Assert.True(Get<Renderer>("MotionVectors").material);
    }

    [Fact]
    public void FactoryKeepsOneMaterialPerShaderAndThrowsOnAnUnknownOne()
    {
        Run("scene Wheel");
        var factory = new MaterialFactory();
        Assert.Same(factory.Get("Hidden/Post FX/Motion Vectors"), factory.Get("Hidden/Post FX/Motion Vectors"));
        // An unknown shader name throws instead of returning null.
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Unknown"));
    }
}
