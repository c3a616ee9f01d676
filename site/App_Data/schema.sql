-- SQLite schema for the site (run: sqlite3 site.db < schema.sql): the tables and columns the code's SQL uses, and the rows the jobs need first.
PRAGMA journal_mode=WAL;

CREATE TABLE guang_li_yuan (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    wan_zhan_ming TEXT NOT NULL DEFAULT '',
    gong_si_qu_yu TEXT NOT NULL DEFAULT '',
    lian_xi_ren TEXT NOT NULL DEFAULT '',
    di_zhi TEXT NOT NULL DEFAULT '',
    dian_hua1 TEXT NOT NULL DEFAULT '',
    dian_hua2 TEXT NOT NULL DEFAULT '',
    dian_hua3 TEXT NOT NULL DEFAULT '',
    you_xiang TEXT NOT NULL DEFAULT '',
    qq1 TEXT NOT NULL DEFAULT '',
    qq2 TEXT NOT NULL DEFAULT '',
    qq3 TEXT NOT NULL DEFAULT '',
    bie_an TEXT NOT NULL DEFAULT '',
    gong_zuo_shi_jian TEXT NOT NULL DEFAULT '',
    fu_wu_fan_wei TEXT NOT NULL DEFAULT '',
    tong_ji_dai_ma TEXT NOT NULL DEFAULT '',
    you_qing_lian_jie_yao_qiu TEXT NOT NULL DEFAULT '',
    yong_hu_ming TEXT NOT NULL DEFAULT '',
    mi_ma TEXT NOT NULL DEFAULT ''
);

CREATE TABLE ye_zhu (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    fa_bu_chu_shou INTEGER NOT NULL DEFAULT 0,
    fa_bu_chu_zu INTEGER NOT NULL DEFAULT 0,
    tui_jian_chu_shou INTEGER NOT NULL DEFAULT 0,
    tui_jian_chu_zu INTEGER NOT NULL DEFAULT 0,
    shang_jia_chu_shou INTEGER NOT NULL DEFAULT 0,
    shang_jia_chu_zu INTEGER NOT NULL DEFAULT 0,
    shua_xin INTEGER NOT NULL DEFAULT 0,
    yu_yue_shua_xin INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE jing_ji_ren (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    fa_bu_chu_shou INTEGER NOT NULL DEFAULT 0,
    fa_bu_chu_zu INTEGER NOT NULL DEFAULT 0,
    tui_jian_chu_shou INTEGER NOT NULL DEFAULT 0,
    tui_jian_chu_zu INTEGER NOT NULL DEFAULT 0,
    shang_jia_chu_shou INTEGER NOT NULL DEFAULT 0,
    shang_jia_chu_zu INTEGER NOT NULL DEFAULT 0,
    shua_xin INTEGER NOT NULL DEFAULT 0,
    yu_yue_shua_xin INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE vip (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    fa_bu_chu_shou INTEGER NOT NULL DEFAULT 0,
    fa_bu_chu_zu INTEGER NOT NULL DEFAULT 0,
    tui_jian_chu_shou INTEGER NOT NULL DEFAULT 0,
    tui_jian_chu_zu INTEGER NOT NULL DEFAULT 0,
    shang_jia_chu_shou INTEGER NOT NULL DEFAULT 0,
    shang_jia_chu_zu INTEGER NOT NULL DEFAULT 0,
    shua_xin INTEGER NOT NULL DEFAULT 0,
    yu_yue_shua_xin INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE zhong_jie_gong_si (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    fa_bu_chu_shou INTEGER NOT NULL DEFAULT 0,
    fa_bu_chu_zu INTEGER NOT NULL DEFAULT 0,
    tui_jian_chu_shou INTEGER NOT NULL DEFAULT 0,
    tui_jian_chu_zu INTEGER NOT NULL DEFAULT 0,
    shang_jia_chu_shou INTEGER NOT NULL DEFAULT 0,
    shang_jia_chu_zu INTEGER NOT NULL DEFAULT 0,
    shua_xin INTEGER NOT NULL DEFAULT 0,
    yu_yue_shua_xin INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE yong_hu (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    yong_hu_ming TEXT NOT NULL DEFAULT '',
    mi_ma TEXT NOT NULL DEFAULT '',
    wen_ti TEXT NOT NULL DEFAULT '',
    da_an TEXT NOT NULL DEFAULT '',
    yong_hu_lei_xing INTEGER NOT NULL DEFAULT 0,
    shi_fou_vip INTEGER NOT NULL DEFAULT 0,
    zhuang_tai INTEGER NOT NULL DEFAULT 0,
    tui_jian INTEGER NOT NULL DEFAULT 0,
    zhu_ce_shi_jian TEXT NOT NULL DEFAULT '',
    xing_ming TEXT NOT NULL DEFAULT '',
    xing_bie TEXT NOT NULL DEFAULT '',
    chu_sheng_nian_yue TEXT NOT NULL DEFAULT '',
    shen_fen_zheng TEXT NOT NULL DEFAULT '',
    xue_li TEXT NOT NULL DEFAULT '',
    zhi_ye TEXT NOT NULL DEFAULT '',
    shou_ru TEXT NOT NULL DEFAULT '',
    shou_ji TEXT NOT NULL DEFAULT '',
    Email TEXT NOT NULL DEFAULT '',
    qq TEXT NOT NULL DEFAULT '',
    msn TEXT NOT NULL DEFAULT '',
    di_zhi TEXT NOT NULL DEFAULT '',
    you_bian TEXT NOT NULL DEFAULT '',
    zhu_ye TEXT NOT NULL DEFAULT '',
    gong_si TEXT NOT NULL DEFAULT '',
    gong_si_dian_hua TEXT NOT NULL DEFAULT '',
    fu_wu_qu_yu TEXT NOT NULL DEFAULT '',
    xian_id INTEGER NOT NULL DEFAULT 0,
    zhen_id INTEGER NOT NULL DEFAULT 0,
    xian_lu INTEGER NOT NULL DEFAULT 0,
    zhan_tai INTEGER NOT NULL DEFAULT 0,
    qian_ming TEXT NOT NULL DEFAULT '',
    jian_li TEXT NOT NULL DEFAULT '',
    cheng_xing INTEGER NOT NULL DEFAULT 0,
    tou_xiang TEXT NOT NULL DEFAULT '',
    ming_pian TEXT NOT NULL DEFAULT '',
    ming_pian_shen_he INTEGER NOT NULL DEFAULT 0,
    zheng_shu_tp TEXT NOT NULL DEFAULT '',
    zheng_shu_tp_shen_he INTEGER NOT NULL DEFAULT 0,
    sfz_tu_pian TEXT NOT NULL DEFAULT '',
    sfz_tu_pian_shen_he INTEGER NOT NULL DEFAULT 0,
    dian_pu_ming TEXT NOT NULL DEFAULT '',
    dian_pu_gong_gao TEXT NOT NULL DEFAULT '',
    Banner TEXT NOT NULL DEFAULT '',
    chu_shou INTEGER NOT NULL DEFAULT 0,
    chu_zu INTEGER NOT NULL DEFAULT 0,
    tui_jian_chu_shou INTEGER NOT NULL DEFAULT 0,
    tui_jian_chu_zu INTEGER NOT NULL DEFAULT 0,
    shang_jia_chu_shou INTEGER NOT NULL DEFAULT 0,
    shang_jia_chu_zu INTEGER NOT NULL DEFAULT 0,
    shua_xin INTEGER NOT NULL DEFAULT 0,
    yu_yue_geng_xin INTEGER NOT NULL DEFAULT 0,
    shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian INTEGER NOT NULL DEFAULT 0,
    ji_fen INTEGER NOT NULL DEFAULT 0,
    fa_bu_jia_fen INTEGER NOT NULL DEFAULT 0,
    fa_bu_kou_fen INTEGER NOT NULL DEFAULT 0,
    shang_chuang_jia_fen INTEGER NOT NULL DEFAULT 0,
    shang_chuang_kou_fen INTEGER NOT NULL DEFAULT 0,
    tui_jian_jia_fen INTEGER NOT NULL DEFAULT 0,
    tui_jian_kou_fen INTEGER NOT NULL DEFAULT 0,
    cheng_jiao_jia_fen INTEGER NOT NULL DEFAULT 0,
    cheng_jiao_kou_fen INTEGER NOT NULL DEFAULT 0,
    ju_bao_jia_fen INTEGER NOT NULL DEFAULT 0,
    ju_bao_kou_fen INTEGER NOT NULL DEFAULT 0,
    bo_ke_jia_fen INTEGER NOT NULL DEFAULT 0,
    bo_ke_kou_fen INTEGER NOT NULL DEFAULT 0,
    ivq_jia_fen INTEGER NOT NULL DEFAULT 0,
    ivq_kou_fen INTEGER NOT NULL DEFAULT 0,
    zong_dian_ji INTEGER NOT NULL DEFAULT 0,
    yi_tian_dian_ji INTEGER NOT NULL DEFAULT 0,
    shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian INTEGER NOT NULL DEFAULT 0,
    yi_xing_qi_dian_ji INTEGER NOT NULL DEFAULT 0,
    shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian INTEGER NOT NULL DEFAULT 0,
    yi_yue_dian_ji INTEGER NOT NULL DEFAULT 0,
    shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian INTEGER NOT NULL DEFAULT 0,
    zu_jin INTEGER NOT NULL DEFAULT 0,
    shou_jia INTEGER NOT NULL DEFAULT 0,
    mian_ji INTEGER NOT NULL DEFAULT 0,
    shi INTEGER NOT NULL DEFAULT 0,
    fang_yuan_fen_lei INTEGER NOT NULL DEFAULT 0,
    wu_ye_yong_tu TEXT NOT NULL DEFAULT '',
    zhuang_xiu TEXT NOT NULL DEFAULT '',
    te_se_wei_zhi TEXT NOT NULL DEFAULT '',
    xiao_qu TEXT NOT NULL DEFAULT '',
    zhuang_kuang TEXT NOT NULL DEFAULT '',
    she_ji TEXT NOT NULL DEFAULT ''
);

CREATE TABLE er_shou_fang (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    biao_ti TEXT NOT NULL DEFAULT '',
    xiao_qu_ming TEXT NOT NULL DEFAULT '',
    xiao_qu_di_zhi TEXT NOT NULL DEFAULT '',
    xian_id INTEGER NOT NULL DEFAULT 0,
    zhen_id INTEGER NOT NULL DEFAULT 0,
    xian_lu INTEGER NOT NULL DEFAULT 0,
    zhan_tai INTEGER NOT NULL DEFAULT 0,
    shi INTEGER NOT NULL DEFAULT 0,
    ting INTEGER NOT NULL DEFAULT 0,
    wei INTEGER NOT NULL DEFAULT 0,
    chu INTEGER NOT NULL DEFAULT 0,
    shou_jia INTEGER NOT NULL DEFAULT 0,
    duo_shao_qian_yi_ping_fang INTEGER NOT NULL DEFAULT 0,
    mian_ji INTEGER NOT NULL DEFAULT 0,
    di_ji_ceng INTEGER NOT NULL DEFAULT 0,
    gong_ji_ceng INTEGER NOT NULL DEFAULT 0,
    wu_ye_yong_tu TEXT NOT NULL DEFAULT '',
    wu_ye_lei_xing TEXT NOT NULL DEFAULT '',
    zhuang_xiu TEXT NOT NULL DEFAULT '',
    chao_xiang TEXT NOT NULL DEFAULT '',
    chan_quan TEXT NOT NULL DEFAULT '',
    jie_gou TEXT NOT NULL DEFAULT '',
    nian_fen INTEGER NOT NULL DEFAULT 0,
    wu_ye_fei TEXT NOT NULL DEFAULT '',
    pei_tao_she_shi TEXT NOT NULL DEFAULT '',
    te_se_wei_zhi TEXT NOT NULL DEFAULT '',
    xiao_qu TEXT NOT NULL DEFAULT '',
    she_ji TEXT NOT NULL DEFAULT '',
    zhuang_kuang TEXT NOT NULL DEFAULT '',
    gong_jiao TEXT NOT NULL DEFAULT '',
    nei_rong TEXT NOT NULL DEFAULT '',
    fa_bu_shi_jian TEXT NOT NULL DEFAULT '',
    fa_bu_yong_hu_id INTEGER NOT NULL DEFAULT 0,
    fang_yuan_fen_lei INTEGER NOT NULL DEFAULT 0,
    shi_fou_cheng_jiao INTEGER NOT NULL DEFAULT 0,
    shi_fou_shang_chu INTEGER NOT NULL DEFAULT 0,
    tui_jian INTEGER NOT NULL DEFAULT 0,
    tui_jian_shi_jian TEXT NOT NULL DEFAULT '',
    liu_lan_ci_shu INTEGER NOT NULL DEFAULT 0,
    ping_fen INTEGER NOT NULL DEFAULT 0,
    dian_ping_ci_shu INTEGER NOT NULL DEFAULT 0,
    cheng_jiao_jia INTEGER NOT NULL DEFAULT 0,
    cheng_jiao_shi_jian TEXT NOT NULL DEFAULT '',
    kh_xing_ming TEXT NOT NULL DEFAULT '',
    kh_dian_hua TEXT NOT NULL DEFAULT '',
    kh_ping_jia TEXT NOT NULL DEFAULT '',
    yan_zheng_cheng_jiao INTEGER NOT NULL DEFAULT 0,
    mai_jia_id INTEGER NOT NULL DEFAULT 0,
    zu_jin INTEGER NOT NULL DEFAULT 0,
    shen_he INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE zu_fang (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    biao_ti TEXT NOT NULL DEFAULT '',
    xiao_qu_ming TEXT NOT NULL DEFAULT '',
    xiao_qu_di_zhi TEXT NOT NULL DEFAULT '',
    xian_id INTEGER NOT NULL DEFAULT 0,
    zhen_id INTEGER NOT NULL DEFAULT 0,
    xian_lu INTEGER NOT NULL DEFAULT 0,
    zhan_tai INTEGER NOT NULL DEFAULT 0,
    shi INTEGER NOT NULL DEFAULT 0,
    ting INTEGER NOT NULL DEFAULT 0,
    wei INTEGER NOT NULL DEFAULT 0,
    chu INTEGER NOT NULL DEFAULT 0,
    zu_jin INTEGER NOT NULL DEFAULT 0,
    zu_jin_dan_wei INTEGER NOT NULL DEFAULT 0,
    fu_zu_fang_shi TEXT NOT NULL DEFAULT '',
    chu_zu_lei_xing TEXT NOT NULL DEFAULT '',
    zui_duan_qi_zu INTEGER NOT NULL DEFAULT 0,
    mian_ji INTEGER NOT NULL DEFAULT 0,
    shi_yong_mian_ji INTEGER NOT NULL DEFAULT 0,
    di_ji_ceng INTEGER NOT NULL DEFAULT 0,
    gong_ji_ceng INTEGER NOT NULL DEFAULT 0,
    wu_ye_yong_tu TEXT NOT NULL DEFAULT '',
    wu_ye_lei_xing TEXT NOT NULL DEFAULT '',
    zhuang_xiu TEXT NOT NULL DEFAULT '',
    chao_xiang TEXT NOT NULL DEFAULT '',
    pei_tao_she_shi TEXT NOT NULL DEFAULT '',
    te_se_wei_zhi TEXT NOT NULL DEFAULT '',
    xiao_qu TEXT NOT NULL DEFAULT '',
    she_ji TEXT NOT NULL DEFAULT '',
    zhuang_kuang TEXT NOT NULL DEFAULT '',
    gong_jiao TEXT NOT NULL DEFAULT '',
    nei_rong TEXT NOT NULL DEFAULT '',
    fa_bu_shi_jian TEXT NOT NULL DEFAULT '',
    fa_bu_yong_hu_id INTEGER NOT NULL DEFAULT 0,
    fang_yuan_fen_lei INTEGER NOT NULL DEFAULT 0,
    shi_fou_cheng_jiao INTEGER NOT NULL DEFAULT 0,
    shi_fou_shang_chu INTEGER NOT NULL DEFAULT 0,
    shen_he INTEGER NOT NULL DEFAULT 0,
    tui_jian INTEGER NOT NULL DEFAULT 0,
    tui_jian_shi_jian TEXT NOT NULL DEFAULT '',
    liu_lan_ci_shu INTEGER NOT NULL DEFAULT 0,
    ping_fen INTEGER NOT NULL DEFAULT 0,
    dian_ping_ci_shu INTEGER NOT NULL DEFAULT 0,
    cheng_jiao_jia INTEGER NOT NULL DEFAULT 0,
    cjj_dang_wei INTEGER NOT NULL DEFAULT 0,
    cheng_jiao_shi_jian TEXT NOT NULL DEFAULT '',
    kh_xing_ming TEXT NOT NULL DEFAULT '',
    kh_dian_hua TEXT NOT NULL DEFAULT '',
    kh_ping_jia TEXT NOT NULL DEFAULT '',
    shou_jia INTEGER NOT NULL DEFAULT 0,
    jie_gou TEXT NOT NULL DEFAULT ''
);

CREATE TABLE esf_tu_pian (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    wen_jian_ming TEXT NOT NULL DEFAULT '',
    dui_ying_fang_yuan_id INTEGER NOT NULL DEFAULT 0,
    tu_pian_lei_xing INTEGER NOT NULL DEFAULT 0,
    shi INTEGER NOT NULL DEFAULT 0,
    ting INTEGER NOT NULL DEFAULT 0,
    miao_shu TEXT NOT NULL DEFAULT '',
    shi_jian TEXT NOT NULL DEFAULT ''
);

CREATE TABLE zf_tu_pian (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    wen_jian_ming TEXT NOT NULL DEFAULT '',
    dui_ying_fang_yuan_id INTEGER NOT NULL DEFAULT 0,
    tu_pian_lei_xing INTEGER NOT NULL DEFAULT 0,
    shi INTEGER NOT NULL DEFAULT 0,
    ting INTEGER NOT NULL DEFAULT 0,
    miao_shu TEXT NOT NULL DEFAULT '',
    shi_jian TEXT NOT NULL DEFAULT '',
    xiao_qu_ming TEXT NOT NULL DEFAULT '',
    zhuang_tai INTEGER NOT NULL DEFAULT 0,
    tui_jian INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE qu_yu (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    qu_yu_ming TEXT NOT NULL DEFAULT '',
    shang_ji_qu_yu_id INTEGER NOT NULL DEFAULT 0,
    er_shou_fang INTEGER NOT NULL DEFAULT 0,
    zu_fang INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE di_tie (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    qu_yu_ming TEXT NOT NULL DEFAULT '',
    shang_ji_qu_yu_id INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE fang_jia (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    nian_fen INTEGER NOT NULL DEFAULT 0,
    yue_fen INTEGER NOT NULL DEFAULT 0,
    lei_ji_fang_jia INTEGER NOT NULL DEFAULT 0,
    lei_ji_mian_ji INTEGER NOT NULL DEFAULT 0,
    ping_jun_fang_jia INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE biao_qian (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    biao_qian_ming TEXT NOT NULL DEFAULT '',
    biao_qian1 TEXT NOT NULL DEFAULT '',
    zhi1 TEXT NOT NULL DEFAULT '',
    biao_qian2 TEXT NOT NULL DEFAULT '',
    zhi2 TEXT NOT NULL DEFAULT '',
    biao_qian3 TEXT NOT NULL DEFAULT '',
    zhi3 TEXT NOT NULL DEFAULT '',
    biao_qian4 TEXT NOT NULL DEFAULT '',
    zhi4 TEXT NOT NULL DEFAULT '',
    biao_qian5 TEXT NOT NULL DEFAULT '',
    zhi5 TEXT NOT NULL DEFAULT '',
    biao_qian6 TEXT NOT NULL DEFAULT '',
    zhi6 TEXT NOT NULL DEFAULT '',
    biao_qian7 TEXT NOT NULL DEFAULT '',
    zhi7 TEXT NOT NULL DEFAULT '',
    biao_qian8 TEXT NOT NULL DEFAULT '',
    zhi8 TEXT NOT NULL DEFAULT '',
    biao_qian9 TEXT NOT NULL DEFAULT '',
    zhi9 TEXT NOT NULL DEFAULT '',
    biao_qian10 TEXT NOT NULL DEFAULT '',
    zhi10 TEXT NOT NULL DEFAULT '',
    biao_qian11 TEXT NOT NULL DEFAULT '',
    zhi11 TEXT NOT NULL DEFAULT '',
    biao_qian12 TEXT NOT NULL DEFAULT '',
    zhi12 TEXT NOT NULL DEFAULT '',
    biao_qian13 TEXT NOT NULL DEFAULT '',
    zhi13 TEXT NOT NULL DEFAULT '',
    biao_qian14 TEXT NOT NULL DEFAULT '',
    zhi14 TEXT NOT NULL DEFAULT '',
    biao_qian15 TEXT NOT NULL DEFAULT '',
    zhi15 TEXT NOT NULL DEFAULT ''
);

CREATE TABLE guang_gao (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    guang_gao_ming TEXT NOT NULL DEFAULT '',
    guang_gao_gif TEXT NOT NULL DEFAULT '',
    guang_gao_link TEXT NOT NULL DEFAULT '',
    guang_gao_wei_zhi INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE gong_gao (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    biao_ti TEXT NOT NULL DEFAULT '',
    nei_rong TEXT NOT NULL DEFAULT '',
    fa_bu_shi_jian TEXT NOT NULL DEFAULT '',
    fen_lei INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE bai_ke (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    biao_ti TEXT NOT NULL DEFAULT '',
    nei_rong TEXT NOT NULL DEFAULT '',
    fa_bu_shi_jian TEXT NOT NULL DEFAULT '',
    fen_lei INTEGER NOT NULL DEFAULT 0,
    zong_dian_ji INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE link (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    link_ming TEXT NOT NULL DEFAULT '',
    link_url TEXT NOT NULL DEFAULT '',
    tu_pian_url TEXT NOT NULL DEFAULT '',
    lian_jie_lei_xing INTEGER NOT NULL DEFAULT 0,
    dian_hua TEXT NOT NULL DEFAULT '',
    qq TEXT NOT NULL DEFAULT '',
    fa_bu_shi_jian TEXT NOT NULL DEFAULT ''
);

CREATE TABLE duan_xin (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    biao_ti TEXT NOT NULL DEFAULT '',
    nei_rong TEXT NOT NULL DEFAULT '',
    fa_xin_ren_id INTEGER NOT NULL DEFAULT 0,
    shou_xin_ren_id INTEGER NOT NULL DEFAULT 0,
    shi_jian TEXT NOT NULL DEFAULT '',
    zhuang_tai INTEGER NOT NULL DEFAULT 0,
    fen_lei INTEGER NOT NULL DEFAULT 0,
    dui_ying_fang_yuan_id INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE liu_yan (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    xing_ming TEXT NOT NULL DEFAULT '',
    gong_si TEXT NOT NULL DEFAULT '',
    dian_hua TEXT NOT NULL DEFAULT '',
    nei_rong TEXT NOT NULL DEFAULT '',
    liu_yan_zhe_id INTEGER NOT NULL DEFAULT 0,
    fa_bu_shi_jian TEXT NOT NULL DEFAULT '',
    fen_lei INTEGER NOT NULL DEFAULT 0,
    zhuang_tai INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE shou_chang (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    biao_ti TEXT NOT NULL DEFAULT '',
    tu_pian_url TEXT NOT NULL DEFAULT '',
    fang_yuan_url TEXT NOT NULL DEFAULT '',
    fen_lei_ming TEXT NOT NULL DEFAULT '',
    shou_chang_shi_jian TEXT NOT NULL DEFAULT '',
    shou_cang_ren_id INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE hao_you (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    xing_ming TEXT NOT NULL DEFAULT '',
    tu_pian_url TEXT NOT NULL DEFAULT '',
    fang_yuan_url TEXT NOT NULL DEFAULT '',
    fen_lei_ming TEXT NOT NULL DEFAULT '',
    shou_chang_shi_jian TEXT NOT NULL DEFAULT '',
    shou_cang_ren_id INTEGER NOT NULL DEFAULT 0,
    bei_shou_chang_id INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE guan_jian_ci (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    guan_jian_ci TEXT NOT NULL DEFAULT '',
    sou_suo_ci_shu INTEGER NOT NULL DEFAULT 0,
    fen_lei_id INTEGER NOT NULL DEFAULT 0,
    shi_jian TEXT NOT NULL DEFAULT ''
);

CREATE TABLE ju_bao (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    fa_bu_yong_hu_id INTEGER NOT NULL DEFAULT 0,
    fen_lei INTEGER NOT NULL DEFAULT 0,
    xin_xi_id INTEGER NOT NULL DEFAULT 0,
    li_you TEXT NOT NULL DEFAULT '',
    ju_bao_ci_shu INTEGER NOT NULL DEFAULT 0,
    zhuang_tai INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE ping_lun (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    yong_hu_id INTEGER NOT NULL DEFAULT 0,
    xin_xi_id INTEGER NOT NULL DEFAULT 0,
    nei_rong TEXT NOT NULL DEFAULT ''
);

INSERT INTO guang_li_yuan (id, wan_zhan_ming, gong_si_qu_yu, lian_xi_ren, di_zhi, dian_hua1, dian_hua2, dian_hua3, you_xiang, qq1, qq2, qq3, bie_an, gong_zuo_shi_jian, fu_wu_fan_wei, tong_ji_dai_ma, you_qing_lian_jie_yao_qiu, yong_hu_ming, mi_ma)
VALUES (1, '示例房产网', '示例市', '张先生', '示例市示例区示例路1号', '010-12345678', '010-12345679', '13800000000', 'service@example.com', '100001', '100002', '100003', '示ICP备00000001号', '周一至周日 9:00-18:00', '示例市各区二手房、租房信息服务', '', '请先在贵站首页加上本站的链接，再提交申请。', 'admin', 'admin888');

INSERT INTO ye_zhu (id, fa_bu_chu_shou, fa_bu_chu_zu, tui_jian_chu_shou, tui_jian_chu_zu, shang_jia_chu_shou, shang_jia_chu_zu, shua_xin, yu_yue_shua_xin) VALUES (1, 20, 20, 5, 5, 100, 100, 10, 10);
INSERT INTO jing_ji_ren (id, fa_bu_chu_shou, fa_bu_chu_zu, tui_jian_chu_shou, tui_jian_chu_zu, shang_jia_chu_shou, shang_jia_chu_zu, shua_xin, yu_yue_shua_xin) VALUES (1, 20, 20, 5, 5, 100, 100, 10, 10);
INSERT INTO vip (id, fa_bu_chu_shou, fa_bu_chu_zu, tui_jian_chu_shou, tui_jian_chu_zu, shang_jia_chu_shou, shang_jia_chu_zu, shua_xin, yu_yue_shua_xin) VALUES (1, 20, 20, 5, 5, 100, 100, 10, 10);
INSERT INTO zhong_jie_gong_si (id, fa_bu_chu_shou, fa_bu_chu_zu, tui_jian_chu_shou, tui_jian_chu_zu, shang_jia_chu_shou, shang_jia_chu_zu, shua_xin, yu_yue_shua_xin) VALUES (1, 20, 20, 5, 5, 100, 100, 10, 10);

INSERT INTO fang_jia (yue_fen) VALUES (1), (2), (3), (4), (5), (6), (7), (8), (9), (10), (11), (12);

-- the tag rows of the rental list (/zf/): label and value pairs; no page edits them
INSERT INTO biao_qian (biao_qian_ming, biao_qian1, zhi1, biao_qian2, zhi2, biao_qian3, zhi3, biao_qian4, zhi4, biao_qian5, zhi5) VALUES ('租金', '500元以下', '0-500', '500-1000元', '500-1000', '1000-2000元', '1000-2000', '2000-3000元', '2000-3000', '3000元以上', '3000-999999');
INSERT INTO biao_qian (biao_qian_ming, biao_qian1, zhi1, biao_qian2, zhi2, biao_qian3, zhi3, biao_qian4, zhi4, biao_qian5, zhi5) VALUES ('用途', '住宅', '住宅', '商住两用', '商住两用', '写字楼', '写字楼', '商铺', '商铺', '别墅', '别墅');
INSERT INTO biao_qian (biao_qian_ming, biao_qian1, zhi1, biao_qian2, zhi2, biao_qian3, zhi3, biao_qian4, zhi4, biao_qian5, zhi5) VALUES ('装修', '毛坯', '毛坯', '简单装修', '简单装修', '中等装修', '中等装修', '精装修', '精装修', '豪华装修', '豪华装修');
INSERT INTO biao_qian (biao_qian_ming, biao_qian1, zhi1, biao_qian2, zhi2, biao_qian3, zhi3, biao_qian4, zhi4, biao_qian5, zhi5, biao_qian6, zhi6) VALUES ('房型', '一室', '1', '二室', '2', '三室', '3', '四室', '4', '五室', '5', '六室及以上', '6');
