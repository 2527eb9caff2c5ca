namespace Tests;

using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

// The engine stand-in's rules that the jobs rest on: lifecycle order, Unity's null for destroyed
// objects, Instantiate's copy and remap, the prefab form.
public class EngineTests
{
	public static readonly List<string> calls = new List<string>();

	class Probe : MonoBehaviour
	{
		public Probe other;
		public GameObject target;
		public int count;
		[SerializeField] List<int> values = new List<int>();
		[System.NonSerialized] public int transient;
		int hidden;

		Probe() { }
		void Awake() => calls.Add(name + ".Awake");
		void OnEnable() => calls.Add(name + ".OnEnable");
		void Start() => calls.Add(name + ".Start");
		void Update() => calls.Add(name + ".Update");
		void LateUpdate() => calls.Add(name + ".LateUpdate");
		void OnGUI() => calls.Add(name + ".OnGUI");
		void OnDisable() => calls.Add(name + ".OnDisable");
		void OnDestroy() => calls.Add(name + ".OnDestroy");
		void Later() => calls.Add(name + ".Later");
		public void SetHidden(int value) => hidden = value;
		public int Hidden => hidden;
		public List<int> Values => values;

		public IEnumerator Run()
		{
			calls.Add("co.0");
			yield return null;
			calls.Add("co.1");
			yield return Inner();
			calls.Add("co.3");
		}

		IEnumerator Inner()
		{
			yield return new WaitForSeconds(0.1f);
			calls.Add("co.2");
		}
	}

	[Fact]
	public void LifecycleRunsInFrameOrder()
	{
		Host.Reset();
		calls.Clear();
		var go = new GameObject("a");
		var p = go.AddComponent<Probe>();
		Assert.Equal(new[] { "a.Awake", "a.OnEnable" }, calls);
		calls.Clear();
		p.StartCoroutine(p.Run());
		p.Invoke("Later", 0.05f);
		Host.Step(0.04f);
		Assert.Equal(new[] { "co.0", "a.Start", "a.Update", "co.1", "a.LateUpdate", "a.OnGUI" }, calls);
		Host.Steps(5, 0.04f);
		Assert.Single(calls, "a.Later");
		Assert.Contains("co.3", calls);
		Assert.True(calls.IndexOf("co.2") < calls.IndexOf("co.3"));

		// Deactivating a parent disables the child; Awake waits for the first activation.
		calls.Clear();
		var child = new GameObject("b");
		child.SetActive(false);
		child.AddComponent<Probe>();
		child.transform.SetParent(go.transform, false);
		go.SetActive(false);
		child.SetActive(true);
		Assert.Equal(new[] { "a.OnDisable" }, calls);
		go.SetActive(true);
		Assert.Equal(new[] { "a.OnDisable", "a.OnEnable", "b.Awake", "b.OnEnable" }, calls);
		calls.Clear();
		p.enabled = false;
		Host.Step();
		Assert.Equal(new[] { "a.OnDisable", "b.Start", "b.Update", "b.LateUpdate", "b.OnGUI" }, calls);
	}

	[Fact]
	public void DestroyIsDeferredAndThenEqualsNull()
	{
		Host.Reset();
		calls.Clear();
		var root = new GameObject("a");
		var go = new GameObject("b");
		go.transform.SetParent(root.transform, false);
		var p = go.AddComponent<Probe>();
		Object.Destroy(go);
		Assert.True(go != null && p);
		Assert.Same(go, GameObject.Find("b"));
		Host.Step();
		Assert.True(go == null && p == null && !p && p.Equals(null));
		Assert.Null(GameObject.Find("b"));
		Assert.Equal(0, root.transform.childCount);
		Assert.Equal(new[] { "b.OnGUI", "b.OnDisable", "b.OnDestroy" }, calls.GetRange(calls.Count - 3, 3));

		var item = new GameObject("c");
		item.transform.SetParent(root.transform, false);
		Object.DestroyImmediate(item);
		Assert.Equal(0, root.transform.childCount);
	}

	[Fact]
	public void InstantiateCopiesTheTreeAndRemapsReferences()
	{
		Host.Reset();
		calls.Clear();
		var prefab = AssetBundle.LoadFromMemory(Encoding.UTF8.GetBytes(@"{ ""name"": ""p"", ""active"": false, ""layer"": 5,
			""components"": [ { ""type"": ""UnityEngine.RectTransform"", ""sizeDelta"": [10, 20] },
				{ ""type"": ""Tests.EngineTests+Probe"", ""count"": 3, ""values"": [1, 2], ""other"": { ""ref"": ""x/y"" }, ""target"": { ""ref"": """" } } ],
			""children"": [ { ""name"": ""x"", ""children"": [ { ""name"": ""y"", ""components"": [ { ""type"": ""Tests.EngineTests+Probe"", ""enabled"": false } ] } ] } ] }")).mainAsset as GameObject;
		var src = prefab.GetComponent<Probe>();
		Assert.Same(prefab.transform.Find("x/y").GetComponent<Probe>(), src.other);
		src.SetHidden(7);
		src.transient = 9;
		Assert.Empty(calls);

		var copy = Object.Instantiate(prefab);
		Assert.Empty(calls);
		var p = copy.GetComponent<Probe>();
		Assert.Equal("p(Clone)", copy.name);
		Assert.Equal(5, copy.layer);
		Assert.Equal(new Vector2(10, 20), ((RectTransform)copy.transform).sizeDelta);
		Assert.Equal(3, p.count);
		Assert.Equal(new[] { 1, 2 }, p.Values);
		Assert.NotSame(src.Values, p.Values);
		Assert.Equal(0, p.Hidden);
		Assert.Equal(0, p.transient);
		Assert.Same(copy, p.target);
		Assert.Same(copy.transform.Find("x/y").GetComponent<Probe>(), p.other);
		Assert.False(p.other.enabled);

		copy.SetActive(true);
		Assert.Equal(new[] { "p(Clone).Awake", "p(Clone).OnEnable", "y.Awake" }, calls);
		Assert.Equal(new[] { p, p.other }, Object.FindObjectsOfType<Probe>());
	}
}
