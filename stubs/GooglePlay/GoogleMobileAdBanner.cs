// Stand-in for Stan's Assets Android Native's GoogleMobileAdBanner interface: the game only declares a field of it.
public interface GoogleMobileAdBanner
{
}
