/*
 * Shows one of its train models at Start; bullet-train instances share the index through the
 * static BulletTrainNum.
 */
using UnityEngine;

public class RandomTrain_model : MonoBehaviour
{
  public bool BulletTrain;
  public bool RandomBulletTrain;
  public int BulletTrainNumPublic;
  public GameObject[] trains;
  public static int BulletTrainNum;

  private void Start()
  {
    for (int index = 0; index < this.trains.Length; ++index)
      this.trains[index].SetActive(false);
    if (this.BulletTrain)
    {
      if (this.RandomBulletTrain)
        this.BulletTrainNumPublic = RandomTrain_model.BulletTrainNum = Random.Range(0, this.trains.Length);
      this.trains[RandomTrain_model.BulletTrainNum].SetActive(true);
    }
    else
      this.trains[Random.Range(0, this.trains.Length)].SetActive(true);
    this.BulletTrainNumPublic = RandomTrain_model.BulletTrainNum;
  }
}
