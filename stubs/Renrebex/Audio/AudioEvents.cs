// Stands in for the maker framework's Renrebex.Audio sound events; this engine has no sound, so
// playing one does nothing.
using System;
using Renrebex.Logic;

namespace Renrebex.Audio
{
	[Serializable]
	public class AudioEventObject
	{
		public void Play ()
		{
		}
	}

	[Serializable]
	public class AudioEventData
	{
	}

	public class AudioEventManager : Manager<AudioEventManager>
	{
		public void PlayOneShot (AudioEventData data)
		{
		}
	}
}
