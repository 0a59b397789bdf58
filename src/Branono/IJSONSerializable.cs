/*
 * Round-trips an object through a JSONObject: ToJson writes it, FromJson reads it back.
 */
using Boomlagoon.JSON;

namespace Branono
{
	public interface IJSONSerializable
	{
		JSONObject ToJson();
		void FromJson(JSONObject json);
	}
}
