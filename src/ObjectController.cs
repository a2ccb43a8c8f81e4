/*
 * Abstract base for per-object controllers: subclasses supply rebuild, teardown, per-step update
 * and drawing, and share a settable LevelController reference.
 */
namespace Beck
{
	public abstract class ObjectController
	{
		private LevelController levelController;


		public abstract void Remake();

        public abstract void SelfDestruct();

		public abstract void Update();

		public abstract void Draw(GameCanvas canvas);

        public LevelController LevelController
        {
            get { return levelController; }
            set { levelController = value; }
        }

	}
}
