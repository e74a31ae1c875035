// The music's object is kept across scenes, so the track plays on from one scene to the next.
public class MMusic : MSound {
}
