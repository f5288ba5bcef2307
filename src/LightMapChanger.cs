using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each block group (the environment of a run) has its own baked light map, at its id's index in
/// FarLightMaps (and NearLightMaps when it has one); LoadLIghtMap puts it into the scene's light map
/// settings. An id without a light map leaves them as they are.
/// </summary>
public class LightMapChanger : MonoBehaviour {

	public List<Texture2D> FarLightMaps = new List<Texture2D>();
	public List<Texture2D> NearLightMaps = new List<Texture2D>();

	public void LoadLIghtMap(int BlockId)
	{
		if (BlockId < 0 || BlockId >= FarLightMaps.Count)
			return;
		LightmapData data = new LightmapData();
		data.lightmapFar = FarLightMaps[BlockId];
		if (BlockId < NearLightMaps.Count)
			data.lightmapNear = NearLightMaps[BlockId];
		LightmapSettings.lightmaps = new LightmapData[] { data };
	}
}
