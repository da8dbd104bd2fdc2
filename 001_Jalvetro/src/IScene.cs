/*
 * Scene contract: one-time setup, a timed update that reports wait and draw flags, and drawing
 * hooks.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Jalvetro
{
	public interface IScene
	{
		void Initialize();
		
		bool Update(out bool noWait, out bool draw, float dT);

		void SetSpriteToDevice();
		void AddRenderRequest();
	}
}
