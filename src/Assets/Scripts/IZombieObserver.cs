// A zombie that the train (HeroManager) keeps in its list of observers; ZombieManager is one.
public interface IZombieObserver
{
}
