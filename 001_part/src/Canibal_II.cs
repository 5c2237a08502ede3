using UnityEngine;
using System.Collections;
[System.Serializable] public class Canibal_II  : MonoBehaviour{ 
public bool pause;
		public bool wait_player;
		public int hit_dist=15;//дистанция с которой будет атаковать
		private NavMeshAgent agent;//навигация
		private Animator anim;//анимация
		private GameObject target;//цель поиска
		private bool run;
		private int hirt1_anim;
		private int hirt1_null;
		public int health=100;
		public float index_anim=5;//индекс попадания
		private Vector3 ragdoll_forse_dir;//импульс попадания
		public float weapon_force=10;//сила импуса попадания
		public bool dead;//если мертв
		public bool can_trow=true;//может кидать
		public bool only_trow;//не будет бегать, а на месте стоять и бросать в игрока
		public bool trow;
	  public GameObject rock;
		public Rigidbody[] ragdoll_colliders;//колибры для рагдола
		public Collider[] hit_colliders;//коллидеры для ударов
		public bool car_level;//уровень с машиной, тогда будет подбрасывать//если этот канибал на уровне с машиной
private		int hit1;//анимация удар1
				private int hit2;//анимация удар2
				private int hit3;//анимация удар3
				private int hit4;//анимация удар4
				private int hit5;//анимация удар5
				private int hit6;//анимация удар6
				private int hit7;//анимация удар7
				private bool can_hit=true;//может ударить
				private int run_anim_ind;//индекс анимации бега
private		int stay_agresive;//анимация стоит не дышит происходит после бега или атаки
		public int strong=10;//на сколько отнимает
		public int speed=30;//скорость передвижения

		private bool headshoot;//если в него попали в голову
		private GameObject gamemanager;//менеджер игры
		public AudioClip[] die_sounds;//звуки смерти
		public AudioClip[] headshoot_sounds;//звуки попадания в голову
		public AudioClip[] hit_sounds;//звуки попадания
		public AudioClip[] skream_sounds;//звуки закидывания
public AudioClip step_sound;//звук шага
public AudioClip trow_sound;//звук закидывания камня

private RaycastHit rayhit;//луч попадания в ray cast

public int trow_dist=15;//на какое расстояние будет бросать камни
private float dist;//дистанция до игрока
private int hash_name;//хэш название анимации
private Vector3 trans_pos;//позиция канибала

private Vector3 rel_dir;//вектор направления
private bool am_is_here;//если канибал в поле зрения
private float angle_to;//на сколько градусов нужно повернуть ГУИ

public Texture enemy_ind;//указатель врагов

//сожжение огнем
public GameObject fire_particles;//партиклы огня
private GameObject temp_fire;//огонь
//поиск точки спавна
private GameObject[] spawm_points;//точки спавна
private bool infire;//если горит
public AudioClip fire_scream;//крик при огне

public GameObject skelet;//скелет для плазмы если не умер от игрока а к нему упала плазма
//автоприцел
private GameObject player_for_autoaim;

		public void Awake ()  {
		if(Random.Range(0,10)<2 && can_trow)
		trow = true;

			anim=(GetComponent(typeof(Animator)) as Animator);//берем компонент Animator
			agent=GetComponent<NavMeshAgent>();//берем компонент NavMeshAgent с объекта
			target=GameObject.FindGameObjectWithTag("Player");//пытаемся получить игрока
			if(target.name=="DeadCollider")hit_dist=31;
			ragdoll_colliders=gameObject.GetComponentsInChildren<Rigidbody>();//берем коллайдеры для рагдола
			gamemanager=GameObject.FindGameObjectWithTag("manager");
			hirt1_anim=Animator.StringToHash("hirts.Hirts");//hirt1_anim = hirts.Hirts
			hirt1_null=Animator.StringToHash("hirts.null");//hirt1_null = hirts.null
			hit1=Animator.StringToHash("Base Layer.hit1");
			hit2=Animator.StringToHash("Base Layer.hit2");
			hit3=Animator.StringToHash("Base Layer.hit3");
			hit4=Animator.StringToHash("Base Layer.hit4");
			hit5=Animator.StringToHash("Base Layer.hit5");
			hit6=Animator.StringToHash("Base Layer.hit6");
			hit7=Animator.StringToHash("Base Layer.hit7");
			run_anim_ind=Animator.StringToHash("Base Layer.Runs");
			stay_agresive=Animator.StringToHash("Base Layer.stay_agresive");
			StartCoroutine("wait");
		}

public void NewSpeed(int s)
{
agent.speed=s;
}

public void NewStrong(int st)
{
strong=st;
}

public void NewHealth (int h)
{
health=h;
}

		public void Update ()
		 {
     if(!dead&&!pause&&!infire){
			trans_pos=transform.position;
			rel_dir=target.transform.position-trans_pos;//создаем направление от канибала к игроку, она же дельта
			dist=Vector3.Distance(target.transform.position,trans_pos);//определяем дистанцию между игроком и канибалом
			if(dist<60){//если игрок рядом
			
		   angle_to=Mathf.Atan2(Vector3.Dot(Vector3.up,Vector3.Cross(target.transform.TransformDirection(Vector3.forward),rel_dir.normalized)),Vector3.Dot(target.transform.TransformDirection(Vector3.forward),rel_dir.normalized))*Mathf.Rad2Deg;
		   if(angle_to<90&&angle_to>-90)am_is_here=true; else am_is_here=false;//если игрок в поле зрения
			}else am_is_here=false;
					hash_name=anim.GetCurrentAnimatorStateInfo(0).nameHash;//моментальная анимация на Base Layer
				if(run)//если бежит
				{
				anim.SetBool("idle_run",true);//run = true
				anim.applyRootMotion=false;//notrootmotion
				if(hash_name==run_anim_ind&&!audio.isPlaying)audio.Play();//если бежит но не играет звук - играем
				else if(hash_name!=run_anim_ind&&audio.isPlaying)audio.Stop();//иначе выключить звук
				
			   if(dist<hit_dist&&!only_trow)//если игрок уже близко и может убить 
			   {
				agent.Stop(true);//организуем паузу не перестающую работать с навигацией
				anim.SetBool("idle_run",false);//run = false
				anim.SetBool("hits",true);//hit = true
						if(hash_name==hit1&&can_hit&&!anim.IsInTransition(0)){can_hit=false;StartCoroutine("Hit");}//hit_anim
						if(hash_name==hit2&&can_hit&&!anim.IsInTransition(0)){can_hit=false;StartCoroutine("Hit");}
						if(hash_name==hit3&&can_hit&&!anim.IsInTransition(0)){can_hit=false;StartCoroutine("Hit");}
						if(hash_name==hit4&&can_hit&&!anim.IsInTransition(0)){can_hit=false;StartCoroutine("Hit");}
						if(hash_name==hit5&&can_hit&&!anim.IsInTransition(0)){can_hit=false;StartCoroutine("Hit");}
						if(hash_name==hit6&&can_hit&&!anim.IsInTransition(0)){can_hit=false;StartCoroutine("Hit");}
						if(hash_name==hit7&&can_hit&&!anim.IsInTransition(0)){can_hit=false;StartCoroutine("Hit");}
						
						if(anim.IsInTransition(0))//если транзакция или переход между анимациями
						can_hit=true;
					}
								if(dist>hit_dist&&!only_trow)//если игрок далеко
								{
								agent.updatePosition=true;
								agent.updateRotation=true;
						anim.SetBool("hits",false);//hit=false
						anim.SetBool("trow",false);
							}
							
					if(dist<trow_dist&&trow)//если трошаем
					{
							trow=false;//не трошать
						if(!only_trow)//если не только кидает а ему нужно ещё и бегать
						{
					Physics.Raycast(trans_pos,rel_dir,out rayhit,200);//то кидаем луч
							if(rayhit.collider!=null&&rayhit.collider.gameObject.tag=="Player")//если попали по объекту сцены Player
							{
						run=false;
						agent.Stop(true);
						anim.SetBool("trow",true);
						StartCoroutine("TrowRock");
							}
							else trow=true;
						}else{//просто кидает в игрока как турель
						run=false;
						agent.Stop(true);
						anim.SetBool("idle_run",false);
						anim.SetBool("trow",true);
						StartCoroutine("TrowRock");
						}
						
					}
				}
				if(trow&&only_trow&&dist<trow_dist)//если только кидает не бегая
				{
				
				
						if(!anim.IsInTransition(0))
						{
							trow=false;//не трошать
						run=false;
						agent.Stop(true);
						anim.SetBool("trow",true);
						StartCoroutine("TrowRock");
						}
				}
				if(anim.GetCurrentAnimatorStateInfo(1).nameHash==hirt1_anim&&anim.IsInTransition(1))//если проигрывается анимация выстрела или получение попадания по телу и пытаемся перейти к следующей
			   {

				if(!only_trow)
				{
				run=true;//run
				anim.applyRootMotion=false;
				agent.Stop(false);
				}
				anim.SetBool("hirts",false);
				anim.SetBool("trow",true);
				}
					
					
				}
				if(!dead&&!pause&&infire)
				{
				if(Vector3.Distance(agent.destination,transform.position)<15)//если пришли на точку
				StartCoroutine("Dead");
				}
	}
	
	public void OnGUI()//если попало в поле зрения, то отображаем указатель
	{
			if(am_is_here&&!dead&&!pause&&!only_trow){
			Color color =  UnityEngine.GUI.color;
			float a;
			color.a=a=0.0166666680f*(60-dist+10);
			UnityEngine.GUI.color = color;
			UnityEngine.GUIUtility.RotateAroundPivot(angle_to,new Vector2(Screen.width/2,Screen.height/2));//поворачиваем на угол деатлизации
			UnityEngine.GUI.DrawTexture (new Rect(Screen.width/2-50, Screen.height/2,100,100), enemy_ind, ScaleMode.ScaleToFit, true,0);
			}
	}
   public IEnumerator StartFireRoot()//огонь
	{
	if(!infire)
    {
    audio.PlayOneShot(fire_scream);
 	temp_fire = (GameObject)Instantiate(fire_particles,transform.position,Quaternion.identity);
    temp_fire.transform.parent=transform;
 	infire=true;
 	spawm_points=GameObject.FindGameObjectsWithTag("spawm_point");
 	agent.SetDestination(spawm_points[Random.Range(0,spawm_points.Length)].transform.position);
 	anim.SetBool("infire",true);
 	yield return new WaitForSeconds(3);
 	temp_fire.particleEmitter.emit=false;
	StartCoroutine(Dead());
	}
	
	}
	public void StartPlazmaRoot()//плазма
	{
	if(!infire)
	{
	infire=true;
	StartCoroutine(Dead());
	Instantiate(skelet,transform.position-new Vector3(0,8.2f,0),Quaternion.identity);
	Destroy(gameObject);
	}
	}
		public IEnumerator SetDost ()  {
		while(true)
		{
		 if(!dead&&run&&!pause&&!infire)		//если не мертв и в беге
	     agent.SetDestination(target.transform.position);//устанавливаем точку нашей цели на игрока, чтобы было куда бежать
		yield return new WaitForSeconds(0.5f);
		}
        }
        
       public void OnlyTrow (GameObject point)  {
       
       only_trow=true;//only_trow = true;
       trow=true;//trow=true;
       target=point;//target = point
       trow_dist=15;//trow_dist=15;
       player_for_autoaim=GameObject.FindGameObjectWithTag("Player");//автоприцел в игрока
       }
       
		public void Pause ()  {
       if(!dead)
       {
       StopCoroutine("TrowRock");// остановить метательство петарды
       if(can_trow)trow=true;//если может трошать то даем атаковать метанием
       pause=true;
       anim.speed=0;//остановить анимацию
       audio.Pause();//остановить звук
       agent.Stop(true);//остановить навигацию
       }
				
		}
		public void Play ()  {
			if(!dead)
       {
       pause=false;
       anim.speed=1;//воспроизвести анимацию
       audio.Play();//воспроизвести звук
       agent.Stop(false);//возобновить навигацию
       }
				
		}
		public IEnumerator TrowRock ()  {
		//trow rock
		yield return new WaitForSeconds(1.5f);
		if(!dead&&!pause)
		{
		audio.PlayOneShot(trow_sound);//звук кидания петарды
		Instantiate(rock, trans_pos+new Vector3(0,6,0), Quaternion.identity);//кидаем петарду
		yield return new WaitForSeconds(1);
		if(!only_trow)//если прилетело то начинаем бежать
		{
		anim.SetBool("trow",false);//идти
		anim.SetBool("idle_run",true);//бежать
		run=true;//бегать
		agent.Stop(false);//навигация поехала
		}else trow=true;//если только кидает то кидает ещё
		if(dist>trow_dist&&only_trow&&!dead)//если расстояние могло измениться
		{
		anim.SetBool("trow",false);//идти
		anim.SetBool("idle_run",true);//бежать
		run=true;//бегать
		agent.Stop(false);//навигация поехала
		}
		}
		}
		public IEnumerator Hit ()  {
		yield return new WaitForSeconds(0.5f);
		if(!pause)
		target.SendMessage("AddDemage",strong,SendMessageOptions.DontRequireReceiver);//отнимаем у игрока на strong
		}
		public void Demage (float ind)  {
			if(!dead){
			index_anim=ind;//получить индекс попадания
			agent.Stop(true);//стоп навигация
			anim.applyRootMotion=true;//rootmotion
			run=false;
			if(anim.GetCurrentAnimatorStateInfo(1).nameHash==hirt1_null)
			{
			anim.SetBool("hirts",true);//анимация попадания
      anim.SetFloat("hirts_col",ind);//анимация попадания на какой колайдер climb есть индекс
		}
				}
		}
		public void AddDemageRoot(int demage){
		if(health>0)audio.Stop();
		audio.PlayOneShot(hit_sounds[Random.Range(0,hit_sounds.Length)]);
		health-=demage;
		if(health <= 0)
		{headshoot = false;
		StartCoroutine(Dead());
		 }
				}
			
		public void StopWait ()  {
				StopCoroutine("wait");
				}
				
		public void StartWait ()  {
				StartCoroutine("wait");
				}
		public IEnumerator wait ()  {
		
				if(!wait_player)
				{//ждет несколько секунд и потом убегает
				yield return new WaitForSeconds(Random.Range(1f,5f));
				if(!dead)
				{
				anim.SetFloat("runs",Random.Range(0,5));
				run=true;
				audio.PlayOneShot(skream_sounds[Random.Range(0,skream_sounds.Length)]);
				StartCoroutine("SetDost");//а также запускает установку точек
				}
				}else while(true)
				{//ждет пока посмотрит на сталкера, потом начинает убегать
                 Physics.Raycast(trans_pos+rel_dir.normalized*5,rel_dir,out rayhit,1000);
                    if(rayhit.collider!=null){
                                             if(rayhit.collider.gameObject.tag=="Player"&&!dead){
                                             anim.SetFloat("runs",Random.Range(0,5));
                                             run=true;
                                             audio.PlayOneShot(skream_sounds[Random.Range(0,skream_sounds.Length)]);
                                             StartCoroutine("SetDost");//а также запускает установку точек
                                             StopCoroutine("wait");
                                             }
                                              }
                  yield return new WaitForSeconds(1);
                 }
			}
			public void ThisIsCarLevel ()  {
				car_level=true;//если уровень с машиной
				}
		
		public void Head (int demage)  {
			if(health>0)audio.Stop();
			health-=demage;
			if(health <= 0)
			{
				headshoot=true;
				StartCoroutine(Dead());
			}
				}
		
		public IEnumerator Dead ()  {
			if(!dead){
				dead=true;
				//выключить все
				audio.Stop();
				gameObject.tag="Untagged";
								if(only_trow)player_for_autoaim.BroadcastMessage("IamDead",gameObject,SendMessageOptions.DontRequireReceiver);//отключить автоприцел
			  else target.BroadcastMessage("IamDead",gameObject,SendMessageOptions.DontRequireReceiver);//отключить автоприцел
				Destroy(anim);
				Destroy(agent);
				ragdoll_forse_dir=trans_pos-target.transform.position;//импульс попадания
				for(int i=0;i<hit_colliders.Length;i++)
				Destroy(hit_colliders[i]);//отключаем все коллайдеры
				if(headshoot){//воспроизводим звук и отправляем смерть в голову
			     audio.PlayOneShot(headshoot_sounds[Random.Range(0,headshoot_sounds.Length)]);
			     gamemanager.SendMessage("IamHereHeadshoot",trans_pos,SendMessageOptions.DontRequireReceiver);
				 }else{
				 gamemanager.SendMessage("IamHere",trans_pos,SendMessageOptions.DontRequireReceiver);
			     audio.PlayOneShot(die_sounds[Random.Range(0,die_sounds.Length)]);
			     }
				
				foreach(Rigidbody col in ragdoll_colliders)//проходимся по всем колайдерам
				{
					col.isKinematic=false;//выключаем кинематику
					col.collider.isTrigger=false;//выключаем триггер
					if(!only_trow)
					Physics.IgnoreCollision(col.collider,target.collider);//выключаем трение
					}
				
				if(index_anim==0)ragdoll_colliders[9].AddForce(ragdoll_forse_dir.normalized*weapon_force,ForceMode.Impulse);
				if(index_anim==1)ragdoll_colliders[6].AddForce(ragdoll_forse_dir.normalized*weapon_force,ForceMode.Impulse);
				if(index_anim==2)ragdoll_colliders[3].AddForce(ragdoll_forse_dir.normalized*weapon_force,ForceMode.Impulse);
				if(index_anim==3)ragdoll_colliders[1].AddForce(ragdoll_forse_dir.normalized*weapon_force,ForceMode.Impulse);
				if(index_anim==4)ragdoll_colliders[6].AddForce(ragdoll_forse_dir.normalized*weapon_force,ForceMode.Impulse);
				if(index_anim==5)ragdoll_colliders[8].AddForce(ragdoll_forse_dir.normalized*weapon_force,ForceMode.Impulse);
				if(index_anim==6)ragdoll_colliders[8].AddForce(ragdoll_forse_dir.normalized*weapon_force,ForceMode.Impulse);
				if(car_level)ragdoll_colliders[0].AddForce(Vector3.up*100,ForceMode.Impulse);
				yield return new WaitForSeconds(5);
				foreach(Rigidbody col1 in ragdoll_colliders)//проходимся по всем колайдерам
				{
					Destroy(col1.collider);//удаляем коллайдер
					}
				yield return new WaitForSeconds(1);
				Destroy(gameObject);
				}
				
			}
}
