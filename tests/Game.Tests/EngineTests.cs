using System.Collections;
using UnityEngine;
using Xunit;

// Runs frames of the shared player loop, so it must not run beside other frame-running tests.
[Collection("PlayerLoop")]
public class EngineTests
{
    public class Probe : MonoSingleton<Probe>
    {
        public int awakes, starts, updates, order;
        void Awake() { awakes++; order = order * 10 + 1; }
        void Start() { starts++; order = order * 10 + 2; }
        void Update() { updates++; }
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++) PlayerLoop.RunFrame(0.1f);
    }

    [Fact]
    public void SingletonInstanceGetsAwakeAtOnceAndStartBeforeItsFirstUpdate()
    {
        Probe p = MonoSingleton<Probe>.instance;
        Assert.True(p);
        Assert.Equal(typeof(Probe) + " Temp", p.gameObject.name);
        Assert.Same(p, MonoSingleton<Probe>.instance);
        Assert.Equal(1, p.awakes);
        Assert.Equal(0, p.starts);
        Frames(1);
        Assert.Equal(12, p.order);
        Assert.Equal(1, p.updates);
        Frames(2);
        Assert.Equal(1, p.starts);
        Assert.Equal(3, p.updates);
        Object.DestroyImmediate(p.gameObject);
        Assert.False(p);
        Assert.True(p == null);
        Assert.False(MonoSingleton<Probe>.IsExist());
    }

    [Fact]
    public void WaitForSecondsInStartCoroutineResumesAfterTheRightNumberOfFrames()
    {
        GameObject go = new GameObject("effect");
        go.AddComponent<AutoDestory>().yieldTime = 0.5f;
        Frames(5);   // Start runs in frame 1 and waits 0.5 s: frames 2..5 are not enough
        Assert.True(go);
        Frames(1);   // frame 6: the coroutine resumes and destroys at the end of the frame
        Assert.False(go);
    }

    [Fact]
    public void InstantiateCopiesTheHierarchyAndRepointsReferencesInsideIt()
    {
        GameObject outside = new GameObject("ruin");
        GameObject root = new GameObject("stronghold");
        GameObject fx = new GameObject("fx");
        fx.transform.parent = root.transform;
        new GameObject("flame").transform.parent = fx.transform;
        root.transform.position = new Vector3(1, 2, 3);
        BattleMapItem item = root.AddComponent<BattleMapItem>();
        item.effect = fx;
        item.broken = outside;

        GameObject copy = (GameObject)Object.Instantiate(root, new Vector3(5, 0, 0), Quaternion.identity);
        BattleMapItem c = copy.GetComponent<BattleMapItem>();
        Assert.Equal("stronghold(Clone)", copy.name);
        Assert.NotSame(item, c);
        Assert.Equal(new Vector3(5, 0, 0), copy.transform.position);
        Assert.NotSame(fx, c.effect);
        Assert.Same(copy.transform.Find("fx").gameObject, c.effect);
        Assert.NotNull(copy.transform.Find("fx/flame"));
        Assert.Same(outside, c.broken);
        Assert.Same(fx, item.effect);

        Object.Destroy(copy);
        Assert.True(c.effect);
        Frames(1);
        Assert.False(c.effect);
        Assert.True(fx);
        Object.DestroyImmediate(root);
        Object.DestroyImmediate(outside);
    }
}
