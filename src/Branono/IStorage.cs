/*
 * Named JSON storage: Load and every Save overload return a bool, and JsonData exposes the data;
 * Data and Save(object) are marked obsolete.
 */
using System;
using UnityEngine;
using Boomlagoon.JSON;


namespace Branono
{
	public interface IStorage
	{
		string Name { get; set; }
		/// <summary>
		/// Use string JsonData { get; } instead
		/// </summary>
		[Obsolete("Use string JsonData { get; } instead")]
		object Data{ get; }
		JSONObject JsonData{ get; }
		bool Load();
		[Obsolete("Use Save(string jsonData) instead")]
		bool Save(object data);
		
		bool Save( JSONObject jsonData );
		bool Save();
	}
}
