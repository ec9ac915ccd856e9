namespace App.Layout
{
	/// <summary>
	/// A check run on one resource file, which reports through onDone whether the file passed.
	/// </summary>
	public abstract class ResourceTask
	{
		protected string fileName;

		protected ResourceUpdater.FileDoneCallback onDone;

		protected ResourceTask(string fileName, ResourceUpdater.FileDoneCallback onDone)
		{
			this.fileName = fileName;
			this.onDone = onDone;
		}

		public abstract void Run(string localMd5);

		public abstract bool VerifyFile(string localMd5, string name);
	}
}
