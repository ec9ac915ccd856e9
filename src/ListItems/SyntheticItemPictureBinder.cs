/*
 * Loads and holds the picture for the first entry in a synthetic formula template's
 * syntheticItems. RefreshPicture builds or reuses an ItemDisplay for that entry's item ID, starts
 * its download and enqueues an AsyncTask. That task's completion check is IsPictureDone, and its
 * callback, OnPictureReady, refreshes the list entry. ReleasePicture destroys the picture and
 * cancels the task.
 */
using UnityEngine;


	
	namespace ListItems
	{
		internal class SyntheticItemPictureBinder : global::DanceGame.ListItemData
		{
			public SyntheticItemPictureBinder(Metadata.ItemSyntheticFormulaTemplate u)
			{
				this.SourceTemplate = u;
			}

			public void RefreshPicture()
			{
				// Only syntheticItems[0] is read, so the template must hold at least one entry. An
				// item ID of 0 means there is nothing to show, and any existing picture is
				// dropped.
				if (this.SourceTemplate.syntheticItems[0].itemID != 0)
				{
					if (this.Picture == null || this.Picture.ID != this.SourceTemplate.syntheticItems[0].itemID)
					{
						if (this.Picture != null)
						{
							this.Picture.DestroyObject();
						}
						this.Picture = new PictureItem(this.SourceTemplate.syntheticItems[0].itemID);
					}
					if (!this.Picture.IsDone)
					{
						this.Picture.StartDownload();
					}
					global::ListItems.SyntheticItemPictureBinder u = this;
					global::App.Layout.AsyncTask v = this.pictureTask;
					ItemDisplay z = this.Picture;
					// The completion check is static, so one delegate is made on first use and
					// shared by all binders of this type.
					if (global::ListItems.SyntheticItemPictureBinder.isPictureDoneCallback == null)
					{
						global::ListItems.SyntheticItemPictureBinder.isPictureDoneCallback = new global::App.Layout.AsyncTask.TaskPredicate(global::ListItems.SyntheticItemPictureBinder.IsPictureDone);
					}
					u.pictureTask = global::App.Layout.AsyncTask.Enqueue(v, z, global::ListItems.SyntheticItemPictureBinder.isPictureDoneCallback, new global::App.Layout.AsyncTask.TaskPredicate(this.OnPictureReady));
				}
				else
				{
					if (this.Picture != null)
					{
						this.Picture.DestroyObject();
					}
					this.Picture = null;
				}
			}

			public void ReleasePicture()
			{
				if (this.Picture != null)
				{
					this.Picture.DestroyObject();
					this.Picture = null;
					// The task is cancelled only when a picture was held. With no picture,
					// ReleasePicture changes nothing.
					global::App.Layout.AsyncTask.Cancel(this.pictureTask);
					this.pictureTask = null;
				}
			}

			private static bool IsPictureDone(object u)
			{
				return (u as ItemDisplay).IsDone;
			}

			private bool OnPictureReady(object u)
			{
				base.Refresh();
				return true;
			}

			public Metadata.ItemSyntheticFormulaTemplate SourceTemplate;

			public ItemDisplay Picture;

			private global::App.Layout.AsyncTask pictureTask;

			private static global::App.Layout.AsyncTask.TaskPredicate isPictureDoneCallback;
		}
	}
