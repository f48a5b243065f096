/*
 * Holds one picture's locations, name and category, plus like, dislike and rotation values that
 * bound views see change.
 */
using System;
using GalaSoft.MvvmLight;
using System.ComponentModel;
using GalaSoft.MvvmLight.Command;

namespace PhotoBrowser.Model
{
    public class Photo : ObservableObject
    {
        public Uri ImageUri
        {
            get;
            set;
        }
        public Uri ThumbnailUri
        {
            get;
            set;
        }
        public string DisplayName
        {
            get;
            set;
        }
        public string Category
        {
            get;
            set;
        }

        private int _likesCount = 0;
        public int LikesCount
        {
            get { return _likesCount; }
            // Set stores the value and raises PropertyChanged only when it differs from the
            // current one; the auto-properties above raise nothing when reassigned.
            set { Set(() => LikesCount, ref _likesCount, value); }
        }

        private int _dislikesCount = 0;
        public int DislikesCount
        {
            get { return _dislikesCount; }
            set { Set(() => DislikesCount, ref _dislikesCount, value); }
        }

        private double _rotationAngle = 0;
        public double RotationAngle
        {
            get { return _rotationAngle; }
            set { Set(() => RotationAngle, ref _rotationAngle, value); }
        }

    }
}
