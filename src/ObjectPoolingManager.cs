/*
 * Exposes the scene's object pools through a static instance set in Awake, so other scripts can
 * fetch coins and obstacles from their Start methods.
 */
using UnityEngine;

public class ObjectPoolingManager : MonoBehaviour {


	public static ObjectPoolingManager instance;
	public ObjectPooling coinPool;
	public ObjectPooling redTrainPool;
	public ObjectPooling greenTrainPool;
	public ObjectPooling slantTrainPool;
	public ObjectPooling smallBarigadePool;
	public ObjectPooling largeBarigadePool;
	public ObjectPooling movingTrainPool;
	public ObjectPooling smallMovingTrain;
	public ObjectPooling doublecoins;
	public ObjectPooling groupcoins;
	void Awake () {
	
		instance = this;
	}
}
