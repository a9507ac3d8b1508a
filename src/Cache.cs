/*
 * Pairs a sprite with the time it was stored, inside a caller-owned dictionary keyed by file name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Cache {
	public DateTime dateStored;
	public Sprite sprite;

	public Cache() {
	}

	private void Start() {

	}
	
	private void Update() {
	
	}

	public static void AddImageToCache(string fileName, DateTime date, Sprite sprite, Dictionary<string, Cache> imageCache) {
		Cache cache = new Cache();
		cache.dateStored = date;
		cache.sprite = sprite;
		// Add throws ArgumentException if fileName is already a key.
		imageCache.Add(fileName, cache);
	}

	public static void UpdateImageCache(string fileName, DateTime date, Sprite sprite, Dictionary<string, Cache> imageCache) {
		// The indexer throws KeyNotFoundException when fileName was never added.
		imageCache[fileName].dateStored = date;
		imageCache[fileName].sprite = sprite;
	}
}
