/*
 * Keeps a downloadable picture in step with a stuff item's ID. RefreshPicture builds, reuses or
 * drops an ItemDisplay, starts its download and enqueues an AsyncTask that checks IsPictureDone
 * and then calls OnPictureReady, which refreshes the list entry. ReleasePicture destroys the
 * picture and cancels that task.
 */
using UnityEngine;


	
	namespace ListItems
	{
		internal class StuffItemPictureBinder : global::DanceGame.ListItemData
		{
			public StuffItemPictureBinder(Metadata.StuffItemInfo u)
			{
				this.SourceInfo = u;
			}

			public void RefreshPicture()
			{
				// An ID of 0 means there is no item, so the else branch drops any existing picture
				// instead of loading one.
				if (this.SourceInfo.itemID != 0)
				{
					// A picture is reused only while its ID matches. If the item changes from 5 to
					// 7, the picture for 5 is destroyed and a new PictureItem for 7 takes its
					// place.
					if (this.Picture == null || this.Picture.ID != this.SourceInfo.itemID)
					{
						if (this.Picture != null)
						{
							this.Picture.DestroyObject();
						}
						this.Picture = new PictureItem(this.SourceInfo.itemID);
					}
					if (!this.Picture.IsDone)
					{
						this.Picture.StartDownload();
					}
					global::ListItems.StuffItemPictureBinder u = this;
					global::App.Layout.AsyncTask v = this.pictureTask;
					ItemDisplay z = this.Picture;
					// The static delegate is created once, on first use, and shared by every
					// binder of this type.
					if (global::ListItems.StuffItemPictureBinder.isPictureDoneCallback == null)
					{
						global::ListItems.StuffItemPictureBinder.isPictureDoneCallback = new global::App.Layout.AsyncTask.TaskPredicate(global::ListItems.StuffItemPictureBinder.IsPictureDone);
					}
					u.pictureTask = global::App.Layout.AsyncTask.Enqueue(v, z, global::ListItems.StuffItemPictureBinder.isPictureDoneCallback, new global::App.Layout.AsyncTask.TaskPredicate(this.OnPictureReady));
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

			public Metadata.StuffItemInfo SourceInfo;

			public ItemDisplay Picture;

			private global::App.Layout.AsyncTask pictureTask;

			private static global::App.Layout.AsyncTask.TaskPredicate isPictureDoneCallback;
		}
	}
