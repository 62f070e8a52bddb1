/*
 * Spawns cars from configured prefabs: it picks a resource pack for the model, instantiates the
 * drivable prefab, builds per-car body and wheel materials from the chosen skin, and adds
 * skidmarks, a shadow projector or AI components depending on hardware, platform and whether the
 * car is the player's. Create loads the manager under a parent and runs Init, so a shader fallback
 * is in place before spawning.
 */
using UnityEngine;
using System;

[Serializable]
public class CarResourcePack
{
	public UnityEngine.Object drivablePrefab;
	public UnityEngine.Object ghostPrefab;

	/// <summary>
	/// SpawnCar indexes this with CarInfo.skin for bodies and, for some models, wheels, so each
	/// pack needs more entries than the highest skin index used.
	/// </summary>
	public Texture2D[] skins;
}

public class CarResourceManager : MonoBehaviour
{
	public CarResourcePack blaze;
	public CarResourcePack bullet;
	public CarResourcePack r18;
	public CarResourcePack sunstorm;
	public CarResourcePack tsunami;
	public CarResourcePack vice;
	public CarResourcePack barrierXt;
	public CarResourcePack zentri303;
	public CarResourcePack sentinel505;
	public CarResourcePack dragonfly;

	public Shader defaultCarShader;
    public Cubemap monzaCubemap;
    public Cubemap canyonCubemap;
    
	public GameObject basicSkidmarks;

    public Material baseBodyMat;
    public Material baseWheelMat;
	
	public static CarResourceManager Create(Transform parent)
	{
		CarResourceManager mgr = CreationHelper.SpawnLocal<CarResourceManager>("Cars/Prefabs/CarResourceManager", parent, Vector3.zero);
		mgr.Init();
		return mgr;
	}

	public void Init()
	{
		// An inspector-assigned shader is kept; the fallback applies only when none was set.
		if (defaultCarShader == null)
		{
			defaultCarShader = Shader.Find("Mobile/Diffuse");
		}
	}
	
	public Car SpawnCar(int carID, CarInfo carInfo, bool playerCar)
	{
		// Models with no matching case fall back to the bullet pack.
		CarResourcePack resourcePack = GetResourcePackForModel(carInfo.model);
		UnityEngine.Object prefab = resourcePack.drivablePrefab;
		Car car = ((GameObject)Instantiate(prefab)).GetComponent<Car>();
		car.Init(carID, carInfo.name);    
        
        // Copies of the base materials, so per-car textures do not change the shared assets or
        // other cars.
        var bodyMaterial = Instantiate(baseBodyMat) as Material;
        bodyMaterial.mainTexture = resourcePack.skins[carInfo.skin];
        // Only Canyon sets this cubemap; on other tracks the body keeps the base material's _Cube.
        if (Global.raceData.trackInfo.track == TrackInfo.Track.Canyon)
        {
            bodyMaterial.SetTexture("_Cube", canyonCubemap);
        }
        
        var wheelMaterial = Instantiate(baseWheelMat) as Material;
		
		// Zentri303, Sentinel505, Dragonfly and BarrierXT keep the base wheel texture; the other
		// six models reuse the body skin on their wheels.
		if (carInfo.model != CarModel.Zentri303 && carInfo.model != CarModel.Sentinel505 && carInfo.model != CarModel.Dragonfly && carInfo.model != CarModel.BarrierXT)
		{
			wheelMaterial.mainTexture = resourcePack.skins[carInfo.skin];
		}
		
        // Renderers whose names contain Body get the body material; for the four models above,
        // every other renderer keeps the prefab's own material.
        foreach (var rend in car.GetComponentsInChildren<MeshRenderer>())
        {
            if (rend.name.Contains("Body"))
            {
                rend.material = bodyMaterial;
            }
            else if (carInfo.model != CarModel.Zentri303 && carInfo.model != CarModel.Sentinel505 && carInfo.model != CarModel.Dragonfly && carInfo.model != CarModel.BarrierXT)
            {
                rend.material = wheelMaterial;
            }
        }
        
        var carDyn = car.GetComponent<CarDynamics>();
        // Adds skidmarks only when the prefab has none and the hardware check passes; a car
        // without CarDynamics gets none.
        if (carDyn && carDyn.skidmarks == null && Device.IsHardwareDecent())
        {    
            carDyn.skidmarks = CreationHelper.SpawnLocal<Skidmarks>(basicSkidmarks, null, Vector3.zero);
        }
        
        if (playerCar && Application.platform != RuntimePlatform.Android)
        {
        	// Only the player's car gets a shadow, and not on Android; R18 passes 1.35 instead of
        	// 1.1.
        	CarShadowProjector.CreateFor (car.transform, car.type == CarModel.R18 ? 1.35f : 1.1f);
        }
		
		// AI cars get AICar and the speed-limit selector, and the controller is pointed at that
		// AICar; player cars only clear the AI flag.
		if (!playerCar)
		{
			car.gameObject.AddComponent<AICar>();
			car.gameObject.AddComponent<AISpeedLimitsSelector>();
			car.gameObject.GetComponent<CarController>().aiCar = true;
			car.gameObject.GetComponent<CarController>().aiCarScr = car.gameObject.GetComponent<AICar>();
		}
		else
		{
			car.gameObject.GetComponent<CarController>().aiCar = false;
		}
		
		return car;
	}
	
	private CarResourcePack GetResourcePackForModel(CarModel model)
	{
		switch (model)
		{
			case CarModel.Blaze:
				return blaze;
			case CarModel.Bullet:
				return bullet;
			case CarModel.R18:
				return r18;
			case CarModel.Sunstorm:
				return sunstorm;
			case CarModel.Tsunami:
				return tsunami;
			case CarModel.Vice:
				return vice;
			case CarModel.BarrierXT:
				return barrierXt;
			case CarModel.Zentri303:
				return zentri303;
			case CarModel.Sentinel505:
				return sentinel505;
			case CarModel.Dragonfly:
				return dragonfly;
			default:
				return bullet;
		}
	}
}
