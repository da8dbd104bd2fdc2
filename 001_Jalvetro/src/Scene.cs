/*
 * Base for scenes that can hand control to a sub-scene: while subScene is set, Update,
 * SetSpriteToDevice and AddRenderRequest go to it instead of the derived class.
 */
namespace Jalvetro
{
	public abstract class Scene : IScene
	{
		protected abstract bool updateImpl( out bool noWait, out bool draw, float dT );
		protected abstract void setSpriteToDeviceImpl();
		protected abstract void addRenderRequestImpl();

		public abstract void Initialize();

		protected IScene subScene;

		protected Scene() {}

		public bool Update( out bool noWait, out bool draw, float dT )
		{
			if ( subScene != null )
			{
				// When the sub-scene returns true it is dropped and this scene runs again on the
				// next call; this call still returns false, so the sub-scene's end is not passed
				// up.
				bool sub = subScene.Update( out noWait, out draw, dT );
				if ( sub )
				{
					subScene = null;
				}
				return false;
			} else {
				return updateImpl( out noWait, out draw, dT );
			}
		}

		// 準備
		public void SetSpriteToDevice()
		{
			if ( subScene != null )
			{
				subScene.SetSpriteToDevice();
			} else {
				setSpriteToDeviceImpl();
			}
		}

		public void AddRenderRequest()
		{
			if ( subScene != null )
			{
				subScene.AddRenderRequest();
			} else {
				addRenderRequestImpl();
			}
		}
	}
}
