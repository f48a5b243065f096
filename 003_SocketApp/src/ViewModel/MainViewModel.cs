using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Windows.Networking;
using Windows.System.UserProfile;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using SocketApp.Model;
using SocketApp.Services;
using Windows.UI.Xaml;
using System.Linq;

namespace SocketApp.ViewModel
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// <para>
    /// Use the <strong>mvvminpc</strong> snippet to add bindable properties to this ViewModel.
    /// </para>
    /// <para>
    /// You can also use Blend to data bind with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        private IMessageService _messageService;

        /// <summary>
        /// Initializes a new instance of the MainViewModel class.
        /// </summary>
        public MainViewModel()
        {
            // Each MainViewModel creates its own service, and the handlers below stay subscribed
            // for the view model's lifetime.
            _messageService = new TcpStreamMessageService();
            _messageService.ChatMessageReceived += OnServiceChatMessageReceived;
            _messageService.ConnectionReceived += OnServiceConnectionReceived;
            _messageService.PlayerExited += OnServicePlayerExited;
            _messageService.PlayerJoined += OnServicePlayerJoined;

            ChatMessages = new ObservableCollection<ChatMessage>();
            ConnectionStatus = "Not connected.";
            ServerAddress = "chat-server.example";

            PostNewMessageCommand = new RelayCommand(PostNewMessage, CanPostNewMessage);
            ListenCommand = new RelayCommand(Listen, CanListen);
            ConnectCommand = new RelayCommand(Connect, CanConnect);

            // Must run before CreateNewMessage: _player is assigned before the first await, so
            // NewMessage.Player is never null even though Name arrives later on the same Player
            // object.
            InitializePlayer();
            CreateNewMessage();
        }

        private Player _player;
        /// <summary>
        /// Gets the Player property.
        /// </summary>
        public Player Player
        {
            get { return _player; }
            set { Set(() => Player, ref _player, value); }
        }

        private async void InitializePlayer()
        {
            _player = new Player();

            _player.Name = await UserInformation.GetDisplayNameAsync();
        }

        public ObservableCollection<ChatMessage> ChatMessages { get; set; }

        private ChatMessage _newMessage;

        /// <summary>
        /// Gets the NewMessage property.
        /// </summary>
        public ChatMessage NewMessage
        {
            get { return _newMessage; }
            set { Set(() => NewMessage, ref _newMessage, value); }
        }

        /// <summary>
        /// Gets the PostNewMessageCommand.
        /// </summary>
        public RelayCommand PostNewMessageCommand { get; private set; }

        private void CreateNewMessage()
        {
            // Unhook the replaced message so its later edits no longer re-evaluate the post
            // command.
            if (NewMessage != null) { NewMessage.PropertyChanged -= NewMessage_PropertyChanged; }

            NewMessage = new ChatMessage();
            NewMessage.Player = Player;
            NewMessage.PropertyChanged += NewMessage_PropertyChanged;
        }

        private void NewMessage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only edits to the text re-evaluate whether posting is allowed; other property
            // changes are ignored.
            if (e.PropertyName == "Message")
            {
                PostNewMessageCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Posts a new message.
        /// </summary>
        public async void PostNewMessage()
        {
            // The list keeps this exact instance, so the editor must get a fresh message
            // afterwards rather than clearing this one.
            ChatMessages.Add(NewMessage);

            _messageService.SendChatMessage(NewMessage);

            // Must come after Add and SendChatMessage, which both use the current NewMessage.
            CreateNewMessage();
        }

        /// <summary>
        /// Determines whether NewMessage may be posted.
        /// </summary>
        /// <returns>True if the post should be allowed.</returns>
        public bool CanPostNewMessage()
        {
            return true;
        }

        private string _serverAddress;

        /// <summary>
        /// Gets the ServerAddress property.
        /// </summary>
        public string ServerAddress
        {
            get { return _serverAddress; }
            set { Set(() => ServerAddress, ref _serverAddress, value); }
        }

        private string _connectionStatus;

        /// <summary>
        /// Gets the ConnectionStatus property.
        /// </summary>
        public string ConnectionStatus
        {
            get { return _connectionStatus; }
            set { Set(() => ConnectionStatus, ref _connectionStatus, value); }
        }

        /// <summary>
        /// Gets the ConnectCommand.
        /// </summary>
        public RelayCommand ConnectCommand { get; private set; }
        /// <summary>
        /// Connects to the <see cref="ServerAddress"/>.
        /// </summary>
        public void Connect()
        {
            _messageService.Connect(Player, ServerAddress);
            ConnectionStatus = "Connected to server at " + ServerAddress + ".";
        }

        /// <summary>
        /// Determines whether a connection may be made.
        /// </summary>
        public bool CanConnect()
        {
            return true;
        }

        /// <summary>
        /// Gets the ListenCommand.
        /// </summary>
        public RelayCommand ListenCommand { get; private set; }
        /// <summary>
        /// Waits for incoming connections and shows the local host names.
        /// </summary>
        public void Listen()
        {
            _messageService.Listen(Player);

            ConnectionStatus = "Waiting for connection on: ";
            // Joins host names with " and ", so names A and B give "Waiting for connection on: A
            // and B". With no host names the text ends after the colon.
            var count = 0;
            foreach (var hostname in _messageService.GetHostNames())
            {
                if (count > 0) { ConnectionStatus += " and "; }

                ConnectionStatus += hostname.DisplayName;
                count++;
            }
        }

        public bool CanListen()
        {
            return true;
        }

        private void OnServicePlayerJoined(object sender, PlayerJoinedEventArgs e)
        {
            // Service events can be raised off the UI thread, and bound properties must change on
            // it. This requires DispatcherHelper to have been initialized on the UI thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ConnectionStatus = "Just joined: " + e.Player.Name;
            });
        }

        private void OnServicePlayerExited(object sender, PlayerExitedEventArgs e)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ConnectionStatus = "Just exited: " + e.Player.Name;
            });
        }

        private void OnServiceConnectionReceived(object sender, ConnectionReceivedEventArgs e)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => {
                ConnectionStatus = "Connection received from " + e.HostName.DisplayName;
            });
        }

        private void OnServiceChatMessageReceived(object sender, ChatMessageReceivedEventArgs e)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => {
                // ObservableCollection notifies the bound list, so adding has to happen on the UI
                // thread.
                ChatMessages.Add(e.Message);
            });
        }
    }
}
