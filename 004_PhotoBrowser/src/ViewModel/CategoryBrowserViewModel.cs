/*
 * Backs a category browser: it holds the list of categories, the current category and the selected
 * photo, and exposes commands that act on them. Setting Category selects that category's first
 * photo. Setting Category or SelectedPhoto re-raises CanExecuteChanged on the commands that depend
 * on it, so bound controls enable and disable as the selection changes. Once
 * RegisterForDataTransfer hooks the current view's DataTransferManager, share requests are
 * answered with the selected photo. DeregisterForDataTransfer must come after it, because it
 * unhooks through the stored manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using PhotoBrowser.Model;
using PhotoBrowser.Services;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage.Streams;
using Windows.UI.StartScreen;

namespace PhotoBrowser.ViewModel
{
    public class CategoryBrowserViewModel : ViewModelBase
    {
        private ObservableCollection<PhotoCategory> _allCategories = new ObservableCollection<PhotoCategory>();

        public ObservableCollection<PhotoCategory> AllCategories
        {
            get { return this._allCategories; }
            set { Set(() => this.AllCategories, ref this._allCategories, value); }
        }

        private PhotoCategory _category;

        public PhotoCategory Category
        {
            get { return this._category; }
            set
            {
                Set(() => this.Category, ref this._category, value);
                // DeleteAllPhotosCommand's availability depends on Category, so it is re-evaluated
                // on every change, including a change to null.
                this.DeleteAllPhotosCommand.RaiseCanExecuteChanged();
                // Only a non-empty photo list picks a new selection; a null or empty list leaves
                // the previous SelectedPhoto in place.
                if (this.Category != null && this.Category.Photos != null && this.Category.Photos.Count > 0)
                    this.SelectedPhoto = this.Category.Photos[0];
            }
        }

        private DataTransferManager _dtm;

        public CategoryBrowserViewModel()
        {
            // Commands are built here because the Category and SelectedPhoto setters call
            // RaiseCanExecuteChanged on them.
            this.DeleteAllPhotosCommand = new RelayCommand(() => this.DeleteAllPhotos(), () => this.CanDeleteAllPhotos());
            this.RotateSelectedPhotoCommand = new RelayCommand(() => this.RotateSelectedPhoto(), () => this.CanRotateSelectedPhoto());
            this.LikeSelectedPhotoCommand = new RelayCommand(() => this.LikeSelectedPhoto(), () => this.CanLikeSelectedPhoto());
            this.DislikeSelectedPhotoCommand = new RelayCommand(() => this.DislikeSelectedPhoto(), () => this.CanDislikeSelectedPhoto());
            this.PinCategoryCommand = new RelayCommand(() => this.PinCategory(), () => this.CanPinCategory());
        }

        public void RegisterForDataTransfer()
        {
            this._dtm = DataTransferManager.GetForCurrentView();
            this._dtm.DataRequested += OnShareDataRequested;
        }

        public void DeregisterForDataTransfer()
        {
            // Relies on _dtm being set by RegisterForDataTransfer, so it must be called after it.
            this._dtm.DataRequested -= OnShareDataRequested;
        }

        /// <summary>
        /// async void because it is an event handler; the request stays valid across the awaits
        /// only because of the deferral taken below.
        /// </summary>
        private async void OnShareDataRequested(DataTransferManager sender, DataRequestedEventArgs args)
        {
            if (this.SelectedPhoto != null)
            {
                args.Request.Data.Properties.Title = this.SelectedPhoto.DisplayName;

                // The deferral keeps the share request open while both streams load, and the
                // finally block completes it even when loading throws, so the request is always
                // finished.
                DataRequestDeferral deferral = args.Request.GetDeferral();

                try
                {
                    args.Request.Data.Properties.Thumbnail = await ImageService.Current.GetThumbnailStreamFromPhotoAsync(this.SelectedPhoto);
                    args.Request.Data.SetBitmap(await ImageService.Current.GetFileStreamFromPhotoAsync(this.SelectedPhoto));
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.ToString());
                }
                finally
                {
                    deferral.Complete();
                }
            }
            else
            {
                // With no selection, the share request is failed with this text instead of
                // carrying data.
                args.Request.FailWithDisplayText("No image selected.");
            }
        }

        private Photo _selectedPhoto;

        public Photo SelectedPhoto
        {
            get { return this._selectedPhoto; }
            set
            {
                Set(() => this.SelectedPhoto, ref this._selectedPhoto, value);
                this.RotateSelectedPhotoCommand.RaiseCanExecuteChanged();
                this.LikeSelectedPhotoCommand.RaiseCanExecuteChanged();
                this.DislikeSelectedPhotoCommand.RaiseCanExecuteChanged();
            }
        }

        public RelayCommand DeleteAllPhotosCommand { get; private set; }

        private void DeleteAllPhotos()
        {
            if (this.Category != null)
            {
                // Called while Category still holds its photos, before they are cleared and the
                // category is removed.
                ToastNotificationService.Current.NotifyCategoryDeleted(this.Category);

                this.Category.Photos.Clear();
                ImageService.Current.RemoveImagesWithCategory(this.Category.Category);
                this.AllCategories.Remove(this.Category);
                // Clearing Category re-evaluates DeleteAllPhotosCommand, but it does not touch
                // SelectedPhoto, so the selection is cleared on the next line.
                this.Category = null;
                this.SelectedPhoto = null;
            }
        }

        public bool CanDeleteAllPhotos()
        {
            return this.Category != null && this.Category.Photos != null && this.Category.Photos.Count > 0;
        }

        public RelayCommand RotateSelectedPhotoCommand { get; private set; }

        private void RotateSelectedPhoto()
        {
            if (this.SelectedPhoto != null)
            {
                // The angle steps in quarter turns and wraps around: 270 + 90 = 360, and 360 % 360
                // = 0, so the values cycle 0, 90, 180, 270.
                this.SelectedPhoto.RotationAngle = (this.SelectedPhoto.RotationAngle + 90.0) % 360.0;
            }
        }

        public bool CanRotateSelectedPhoto()
        {
            return this.SelectedPhoto != null;
        }


        public RelayCommand LikeSelectedPhotoCommand { get; private set; }

        private void LikeSelectedPhoto()
        {
            if (this.SelectedPhoto != null)
            {
                this.SelectedPhoto.LikesCount += 1;
            }
        }

        public bool CanLikeSelectedPhoto()
        {
            return this.SelectedPhoto != null;
        }

        
        public RelayCommand DislikeSelectedPhotoCommand { get; private set; }

        private void DislikeSelectedPhoto()
        {
            if (this.SelectedPhoto != null)
            {
                this.SelectedPhoto.DislikesCount += 1;
            }
        }

        public bool CanDislikeSelectedPhoto()
        {
            return this.SelectedPhoto != null;
        }


        public RelayCommand PinCategoryCommand { get; private set; }

        /// <summary>
        /// async void so it can back a RelayCommand; the tile is built from the current Category as
        /// is, and there is none to pin when the category is gone or already pinned.
        /// </summary>
        public async void PinCategory()
        {
            SecondaryTile tile = CategoryPinningService.Current.BuildCategoryPinTile(this.Category);
            if (tile != null)
                await tile.RequestCreateAsync();
        }

        public bool CanPinCategory()
        {
            // Pinning is offered while CategoryPinningService reports no existing tile for the
            // current Category.
            return !CategoryPinningService.Current.CategoryTileExists(this.Category);
        }
    }
}
