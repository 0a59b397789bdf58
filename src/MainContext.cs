/*
 * Sets up the application's StrangeIoC context by mapping named events to command classes, service
 * interfaces to injected objects, and view types to mediators. Any view or command that asks for a
 * service gets the object bound here. Dispatching a bound event runs its command. Startup is
 * driven by the context's start event, which runs a one-time initialization command once these
 * mappings exist.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using Branono;
using Branono.Views;
using Branono.Services;

public class MainContext : MVCSContext
{
	/// <summary>
	/// The MonoBehaviour passed in becomes the context view that this context is attached to.
	/// </summary>
	public MainContext(MonoBehaviour view) : base(view)
	{

	}
	
	
	/// <summary>
	/// Bindings are grouped by feature: ads, rating, native UI, Facebook, user, navigation, views,
	/// game, parameters and ranking.
	/// </summary>
	protected override void mapBindings()
	{
		// Each ad event key maps to a command class that runs whenever that event is dispatched on
		// the context's dispatcher. Views only dispatch events and never call ad code directly.
		commandBinder.Bind(MoPubEvent.CREATE_BANNER).To<CreateBannerCommand>();
		commandBinder.Bind(MoPubEvent.SHOW_BANNER).To<ShowBannerCommand>();
		commandBinder.Bind(MoPubEvent.HIDE_BANNER).To<HideBannerCommand>();
		commandBinder.Bind(MoPubEvent.LOAD_INTERSTITIAL).To<LoadIntertstitialCommand>();
		commandBinder.Bind(MoPubEvent.SHOW_INTERSTITIAL).To<ShowInterstitialCommand>();
		commandBinder.Bind(MoPubEvent.LOAD_CROSSPROMO).To<LoadCrossPromoCommand>();
		commandBinder.Bind(MoPubEvent.SHOW_CROSSPROMO).To<ShowCrossPromoCommand>();
		commandBinder.Bind(MoPubEvent.SHOW_PANEL).To<ShowMoPubPanelCommand>();
		commandBinder.Bind(MoPubEvent.HIDE_PANEL).To<HideMoPubPanelCommand>();

		// Binds to the object the ServiceLocator holds when bindings are mapped, so injections get
		// that existing instance rather than one built by the injector.
		injectionBinder.Bind<INotificationService>().To(ServiceLocator.Instance.Notification);
		
		// The factory is called once, here, and its result is shared by every class that injects
		// IRatePopup.
		injectionBinder.Bind<IRatePopup>().To(RatePopupFactory.createRatePopup()).ToSingleton();
		commandBinder.Bind(RateEvent.INITIALIZE).To<InitRateCommand>();
		commandBinder.Bind(RateEvent.SHOW_PROMPT).To<ShowPromptCommand>();
		commandBinder.Bind(RateEvent.SHOW_RATE_VIEW).To<ShowRateViewCommand>();

		// Same pattern as the rate popup: one factory-made object serves every injection of
		// INativeUI.
		injectionBinder.Bind<INativeUI>().To(NativeUIFactory.createAlertViewUtils()).ToSingleton();
		commandBinder.Bind(UtilsEvent.SHOW_PANEL).To<ShowUtilsPanelCommand>();
		commandBinder.Bind(UtilsEvent.HIDE_PANEL).To<HideUtilsPanelCommand>();
		commandBinder.Bind(UtilsEvent.SHOW_ALERT_VIEW).To<ShowAlertViewCommand>();
		commandBinder.Bind(UtilsEvent.SHOW_CONFIRM_VIEW).To<ShowConfirmViewCommand>();
		commandBinder.Bind(UtilsEvent.SHOW_SPINNER).To<ShowSpinnerCommand>();
		commandBinder.Bind(UtilsEvent.HIDE_SPINNER).To<HideSpinnerCommand>();
		
		// Like the notification service, the Facebook adapter is taken from the ServiceLocator
		// rather than constructed by the injector.
		injectionBinder.Bind<IFacebookAdapter>().To(ServiceLocator.Instance.Facebook);
		commandBinder.Bind(FBEvent.INIT).To<FBInitCommand>();
		commandBinder.Bind(FBEvent.LOGIN).To<FBLoginCommand>();
		commandBinder.Bind(FBEvent.LOGOUT).To<FBLogoutCommand>();
		commandBinder.Bind(FBEvent.API).To<FBApiCommand>();
		commandBinder.Bind(FBEvent.OG).To<FBOpenGraphCommand>();
		commandBinder.Bind(FBEvent.APP_REQUEST).To<FBAppRequestCommand>();
		commandBinder.Bind(FBEvent.GET_GRANTED_PERMS).To<FBGetGrantedPermsCommand>();
		commandBinder.Bind(FBEvent.GET_FRIENDS).To<FBGetFriendsCommand>();
		commandBinder.Bind(FBEvent.GET_ME).To<FBGetMeCommand>();
		commandBinder.Bind(FBEvent.GET_FRIENDS_LIST_STATE).To<FBGetFriendsListStateCommand>();
		
		// User and Ranking are built by the injector and kept as singletons, so the user and
		// ranking commands below share the same state.
		injectionBinder.Bind<IUser>().To<User>().ToSingleton();
		injectionBinder.Bind<IRanking>().To<Ranking>().ToSingleton();
		commandBinder.Bind(UserEvent.GET_USER_PROFILE).To<GetUserProfileCommand>();
		commandBinder.Bind(UserEvent.GET_SCORE).To<GetScoreCommand>();
		commandBinder.Bind(UserEvent.GET_BEST_SCORE).To<GetBestScoreCommand>();
		commandBinder.Bind(UserEvent.GET_FBUID).To<GetFbuidCommand>();
		commandBinder.Bind(UserEvent.SHARE_MY_BEST_SCORE).To<ShareMyBestScoreCommand>();
		commandBinder.Bind(UserEvent.SHARE_MY_SCORE).To<ShareMyScoreCommand>();
		commandBinder.Bind(UserEvent.GET_LAST_BEAT_FRIEND).To<GetLastBeatFriend>();
		commandBinder.Bind(UserEvent.SHARE_BEAT_A_FRIEND).To<ShareBeatAFriendCommand>();
		commandBinder.Bind(UserEvent.NOTIFY_MY_BEAT_FRIEND).To<NotifyMyBeatFriendCommand>();
		commandBinder.Bind(UserEvent.GET_FRIEND_TO_BEAT).To<GetFriendToBeatCommand>();
		
		
		// Navigation commands handle view changes and the bottom popup; ChangeViewCommand is taken
		// from the Navigation namespace.
		commandBinder.Bind(NavigationEvent.CHANGE_VIEW).To<Navigation.ChangeViewCommand>();
		commandBinder.Bind(NavigationEvent.SET_BOTTOM_POPUP).To<SetBottomPopupCommand>();
		commandBinder.Bind(NavigationEvent.DESTROY_BOTTOM_POPUP).To<DestroyBottomPopupCommand>();
		
		// When a view of each type registers with the context, an instance of the paired mediator
		// is created and attached to it.
		mediationBinder.Bind<SplashView>().To<SplashMediator>();
		mediationBinder.Bind<StartView>().To<StartMediator>();
		mediationBinder.Bind<ParametersView>().To<ParametersMediator>();
		mediationBinder.Bind<NotationView>().To<NotationMediator>();
		mediationBinder.Bind<GameView>().To<GameMediator>();
		mediationBinder.Bind<FakeGameView>().To<FakeGameMediator>();
		mediationBinder.Bind<FriendBeatenView>().To<FriendBeatenMediator>();
		mediationBinder.Bind<EndView>().To<EndMediator>();
		mediationBinder.Bind<BestScoreView>().To<BestScoreMediator>();
		mediationBinder.Bind<RankingView>().To<RankingMediator>();
		
		// Game start and end events come from the Navigation namespace's GameEvent type.
		commandBinder.Bind(Navigation.GameEvent.START_GAME).To<StartGameCommand>();
		commandBinder.Bind(Navigation.GameEvent.END_GAME).To<EndGameCommand>();
		
		commandBinder.Bind(ParametersEvent.MUTE).To<MuteCommand>();
		
		mediationBinder.Bind<FacebookConnectView>().To<FacebookConnectMediator>();

		commandBinder.Bind(RankingEvent.SEND_BEST_SCORE).To<SendBestScoreCommand>();
		commandBinder.Bind(RankingEvent.GET_FRIENDS_TOP_20).To<GetFriendsTop20Command>();
		commandBinder.Bind(RankingEvent.GET_GLOBAL_TOP_20).To<GetGlobalTop20Command>();
		commandBinder.Bind(RankingEvent.PARSE_RANKING_RESULT).To<ParseRankingResultCommand>();
		
		// Once() drops this binding after its first run, so InitializeApplicationCommand executes
		// a single time when the context starts.
		commandBinder.Bind(ContextEvent.START).To<InitializeApplicationCommand>().Once();
	}
}
