/// <summary>The store the build is made for.</summary>
public enum StoreType {
	GooglePlay
}
