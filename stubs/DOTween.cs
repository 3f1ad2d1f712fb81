// Stand-in for DOTween: the scripts name its namespace and use nothing in it.
namespace DG.Tweening { }
