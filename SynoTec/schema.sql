-- MariaDB schema of the peldevex database, written from the SQL the programs run.
-- Strings are NOT NULL DEFAULT '' because the readers take them without a NULL check;
-- GetByte columns are TINYINT UNSIGNED; dates (yyyymmdd) and times (hhmm) are INT.
-- Defaults follow the model classes, since Add leaves out fields still at their defaults.
-- The settings tables (PeldevexSetting, MailSettings, ...) are created by DbSerializer.

CREATE TABLE helper (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name1 VARCHAR(64) NOT NULL DEFAULT '',
  name2 VARCHAR(64) NOT NULL DEFAULT '',
  kana VARCHAR(128) NOT NULL DEFAULT '',
  nickname VARCHAR(64) NOT NULL DEFAULT '',
  mail VARCHAR(255) NOT NULL DEFAULT '',
  gender TINYINT UNSIGNED NOT NULL DEFAULT 0,
  nouse TINYINT UNSIGNED NOT NULL DEFAULT 0,
  memo TEXT NOT NULL DEFAULT '',
  user VARCHAR(64) NOT NULL DEFAULT '',
  pass VARCHAR(64) NOT NULL DEFAULT '',
  level TINYINT UNSIGNED NOT NULL DEFAULT 32
);

CREATE TABLE riyou (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name1 VARCHAR(64) NOT NULL DEFAULT '',
  name2 VARCHAR(64) NOT NULL DEFAULT '',
  kana VARCHAR(128) NOT NULL DEFAULT '',
  nickname VARCHAR(64) NOT NULL DEFAULT '',
  mail VARCHAR(255) NOT NULL DEFAULT '',
  gender TINYINT UNSIGNED NOT NULL DEFAULT 0,
  nouse TINYINT UNSIGNED NOT NULL DEFAULT 0,
  memo TEXT NOT NULL DEFAULT '',
  psbcd INT NOT NULL DEFAULT -1,
  seqcd VARCHAR(32) NOT NULL DEFAULT '',
  syukflag TINYINT UNSIGNED NOT NULL DEFAULT 1,
  mailflag TINYINT UNSIGNED NOT NULL DEFAULT 1
);

CREATE TABLE service (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  code VARCHAR(16) NOT NULL DEFAULT '',
  txtS VARCHAR(64) NOT NULL DEFAULT '',
  txtL VARCHAR(255) NOT NULL DEFAULT '',
  red TINYINT UNSIGNED NOT NULL DEFAULT 0,
  green TINYINT UNSIGNED NOT NULL DEFAULT 0,
  blue TINYINT UNSIGNED NOT NULL DEFAULT 0,
  hatch TINYINT UNSIGNED NOT NULL DEFAULT 0,
  psb TINYINT UNSIGNED NOT NULL DEFAULT 0,
  sisetsu TINYINT UNSIGNED NOT NULL DEFAULT 0
);

CREATE TABLE servicek (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  code INT NOT NULL DEFAULT 0,
  ninzu INT NOT NULL DEFAULT 0,
  txtS VARCHAR(64) NOT NULL DEFAULT '',
  txtL VARCHAR(255) NOT NULL DEFAULT ''
);

CREATE TABLE riyousub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  riy INT NOT NULL DEFAULT -1,
  srv VARCHAR(16) NOT NULL DEFAULT '',
  stymd INT NOT NULL DEFAULT 0,
  edymd INT NOT NULL DEFAULT 0,
  sikyu INT NOT NULL DEFAULT 0,
  ninzu TINYINT UNSIGNED NOT NULL DEFAULT 1,
  onemax INT NOT NULL DEFAULT 0,
  KEY (riy)
);

CREATE TABLE scd (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ymd INT NOT NULL DEFAULT 0,
  riy INT NOT NULL DEFAULT 0,
  srv VARCHAR(16) NOT NULL DEFAULT '',
  sthm INT NOT NULL DEFAULT 0,
  edhm INT NOT NULL DEFAULT 0,
  mvhm INT NOT NULL DEFAULT 0,
  memo1 TEXT NOT NULL DEFAULT '',
  memo2 TEXT NOT NULL DEFAULT '',
  taion INT NOT NULL DEFAULT -1,
  sinpaku INT NOT NULL DEFAULT -1,
  hainyo INT NOT NULL DEFAULT -1,
  haiben INT NOT NULL DEFAULT -1,
  ksthm INT NOT NULL DEFAULT 0,
  kedhm INT NOT NULL DEFAULT 0,
  -- 0 for visits entered in the program: the previous-month copy selects them by ksvcd=0
  ksvcd INT NOT NULL DEFAULT 0,
  ninzu TINYINT UNSIGNED NOT NULL DEFAULT 1,
  syokai TINYINT UNSIGNED NOT NULL DEFAULT 0,
  kinkyu TINYINT UNSIGNED NOT NULL DEFAULT 0,
  taisei TINYINT UNSIGNED NOT NULL DEFAULT 0,
  KEY (ymd, riy)
);

CREATE TABLE scdsub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  scd INT NOT NULL DEFAULT 0,
  hlp INT NOT NULL DEFAULT 0,
  inhm INT NOT NULL DEFAULT -1,
  outhm INT NOT NULL DEFAULT -1,
  seiq TINYINT UNSIGNED NOT NULL DEFAULT 0,
  KEY (scd),
  KEY (hlp)
);

CREATE TABLE scdupdate (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  hlp INT NOT NULL DEFAULT 0,
  ymd INT NOT NULL DEFAULT 0,
  KEY (ymd, hlp)
);

CREATE TABLE freememo (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  type VARCHAR(8) NOT NULL DEFAULT '',
  hrid INT NOT NULL DEFAULT 0,
  ymc INT NOT NULL DEFAULT 0,
  day INT NOT NULL DEFAULT 0,
  memo TEXT NOT NULL DEFAULT '',
  KEY (type, hrid, ymc)
);

CREATE TABLE tplscd (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  day_of_wk TINYINT UNSIGNED NOT NULL DEFAULT 0,
  sheet TINYINT UNSIGNED NOT NULL DEFAULT 0,
  riy INT NOT NULL DEFAULT 0,
  srv VARCHAR(16) NOT NULL DEFAULT '',
  sthm INT NOT NULL DEFAULT 0,
  edhm INT NOT NULL DEFAULT 0,
  mvhm INT NOT NULL DEFAULT 0,
  memo TEXT NOT NULL DEFAULT '',
  ninzu TINYINT UNSIGNED NOT NULL DEFAULT 1
);

CREATE TABLE tplscdsub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  scd INT NOT NULL DEFAULT 0,
  hlp INT NOT NULL DEFAULT 0,
  seiq TINYINT UNSIGNED NOT NULL DEFAULT 0,
  KEY (scd)
);

CREATE TABLE tanto (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  riy INT NOT NULL DEFAULT 0,
  hlp INT NOT NULL DEFAULT 0
);

CREATE TABLE holiday (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ymd INT NOT NULL DEFAULT 0,
  text VARCHAR(64) NOT NULL DEFAULT '',
  KEY (ymd)
);

CREATE TABLE `groups` (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  leader INT NOT NULL DEFAULT 0,
  name VARCHAR(64) NOT NULL DEFAULT '',
  memo TEXT NOT NULL DEFAULT '',
  notice TINYINT UNSIGNED NOT NULL DEFAULT 0
);

CREATE TABLE helpergroup (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  grp INT NOT NULL DEFAULT 0,
  hlp INT NOT NULL DEFAULT 0
);

CREATE TABLE riyougroup (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  grp INT NOT NULL DEFAULT 0,
  riy INT NOT NULL DEFAULT 0
);

CREATE TABLE leadergroup (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  grp INT NOT NULL DEFAULT 0,
  hlp INT NOT NULL DEFAULT 0
);

CREATE TABLE tantogroup (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  hlp INT NOT NULL DEFAULT 0,
  riy INT NOT NULL DEFAULT 0
);

CREATE TABLE permission_level (
  id TINYINT UNSIGNED NOT NULL PRIMARY KEY,
  name VARCHAR(64) NOT NULL DEFAULT ''
);

CREATE TABLE operation_permission (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  level TINYINT UNSIGNED NOT NULL DEFAULT 0,
  name VARCHAR(64) NOT NULL DEFAULT ''
);

-- id 1: master edits, id 2: schedule edits (polled by the main program)
CREATE TABLE editflag (
  id INT NOT NULL PRIMARY KEY,
  val INT NOT NULL DEFAULT 0
);

CREATE TABLE historylog (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  usrid INT NOT NULL DEFAULT 0,
  evntype INT NOT NULL DEFAULT 0,
  created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  memo TEXT NOT NULL DEFAULT '',
  scd INT NOT NULL DEFAULT 0,
  ymd INT NOT NULL DEFAULT 0,
  typ TINYINT UNSIGNED NOT NULL DEFAULT 0
);

-- Initial rows

INSERT INTO editflag (id, val) VALUES (1, 0), (2, 0);

INSERT INTO permission_level (id, name) VALUES
(16,'登録'),(32,'一般'),(64,'リーダー'),(80,'サービス提供責任者'),(96,'管理者'),(112,'システム管理者');

-- What each level may do (PeldevexRoleManager.UserCan: one row per level and KOps name)
INSERT INTO operation_permission (level,name) VALUES
(112,'manage_settings'),(112,'manage_settings_core'),(112,'manage_master'),(112,'manage_master_pwd'),
(112,'manage_master_lvl'),(112,'manage_psb'),(112,'manage_groups'),(112,'manage_mail'),
(112,'manage_template'),(112,'manage_copy'),(112,'manage_copy_month'),(112,'manage_copy_schedule'),
(112,'manage_copy_with'),(112,'manage_print_all'),(112,'manage_print_riyou'),(112,'manage_helper_schedule'),
(112,'manage_riyou_schedule'),(112,'manage_day_schedule'),(112,'delete_schedule'),(112,'delete_schedule_one'),
(112,'edit_schedule_helper'),(112,'edit_schedule_other'),(112,'view_past_schedule'),(112,'x_day_schedule'),
(96,'manage_settings'),(96,'manage_master'),(96,'manage_master_pwd'),(96,'manage_psb'),
(96,'manage_groups'),(96,'manage_mail'),(96,'manage_template'),(96,'manage_copy'),
(96,'manage_copy_month'),(96,'manage_copy_schedule'),(96,'manage_copy_with'),(96,'manage_print_all'),
(96,'manage_print_riyou'),(96,'manage_helper_schedule'),(96,'manage_riyou_schedule'),(96,'manage_day_schedule'),
(96,'delete_schedule'),(96,'delete_schedule_one'),(96,'edit_schedule_helper'),(96,'edit_schedule_other'),
(96,'view_past_schedule'),(96,'x_day_schedule'),
(80,'manage_master'),(80,'manage_mail'),(80,'manage_template'),(80,'manage_copy'),
(80,'manage_copy_month'),(80,'manage_copy_schedule'),(80,'manage_copy_with'),(80,'manage_print_all'),
(80,'manage_print_riyou'),(80,'manage_helper_schedule'),(80,'manage_riyou_schedule'),(80,'manage_day_schedule'),
(80,'delete_schedule'),(80,'delete_schedule_one'),(80,'edit_schedule_helper'),(80,'edit_schedule_other'),
(80,'view_past_schedule'),(80,'x_day_schedule'),
(64,'manage_master'),(64,'manage_mail'),(64,'manage_template'),(64,'manage_copy'),
(64,'manage_copy_month'),(64,'manage_copy_schedule'),(64,'manage_copy_with'),(64,'manage_print_all'),
(64,'manage_print_riyou'),(64,'manage_helper_schedule'),(64,'manage_riyou_schedule'),(64,'manage_day_schedule'),
(64,'delete_schedule'),(64,'delete_schedule_one'),(64,'edit_schedule_helper'),(64,'edit_schedule_other'),
(64,'view_past_schedule'),(64,'x_day_schedule'),
(32,'manage_helper_schedule'),(32,'manage_riyou_schedule'),(32,'manage_day_schedule'),(32,'manage_print_riyou'),
(32,'x_day_schedule'),(32,'manage_schedule_read_only'),(32,'view_past_schedule_menu'),(32,'manage_schedule_owner_only'),
(16,'manage_helper_schedule'),(16,'manage_schedule_read_only'),(16,'view_past_schedule_menu');

-- Administrator, used when the login screen is hidden: user admin, password admin
-- (pass is Base64 of SHA-1 over the ASCII password, as HelperEx and the login screens compare it)
INSERT INTO helper (id, name1, name2, kana, user, pass, level) VALUES
(1, '管理者', '', 'カンリシャ', 'admin', '0DPiKuNIrrVmD8IUCuw1hQxNqZc=', 112);

-- The other service (PeldevexUtil.SRV_OTHER) that staff time off and meetings are booked under
INSERT INTO service (code, txtS, txtL, red, green, blue) VALUES ('OT', '他', 'その他', 255, 255, 255);
